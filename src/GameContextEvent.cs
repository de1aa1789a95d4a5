/// <summary>
/// Holds the INIT event key as a static, assignable string.
/// </summary>
public static class GameContextEvent
{
    public static string INIT = "INIT";
}
