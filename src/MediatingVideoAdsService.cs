/*
 * Implements IVideoAdsService by initializing Unity Ads with the GAME_ID constant and test mode
 * off. Setup does nothing else.
 */
using Stores.Services.Interfaces;
using UnityEngine;
using UnityEngine.Advertisements;

namespace Stores.Services.Values
{
    public class MediatingVideoAdsService : MonoBehaviour, IVideoAdsService
    {
        private const string GAME_ID = "0000000";

        public void Setup()
        {
            Debug.LogFormat("[MediatingVideoAdsService::Setup] Initializing ads, gameId={0}", GAME_ID);
            Advertisement.Initialize(GAME_ID, false);
        }
    }
}
