// Stand-in for the Unity Ads network (not its code): initializing only prints.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode = false)
        {
            Debug.LogFormat("[Advertisement] Initialize gameId={0} testMode={1}", gameId, testMode);
        }
    }
}
