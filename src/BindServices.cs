/*
 * Registers services for injection, creating some directly and taking others from Singleton.Get.
 * Each fetched service has Setup called before it is bound, so whatever receives it by injection
 * gets a prepared instance.
 */
using Stores.Services.Interfaces;
using Stores.Services.Values;
using UnityEngine;

public class BindServices : strange.extensions.command.impl.EventCommand
{
    public override void Execute()
    {
        Debug.Log("[BindServices::Execute] Binding services");

        injectionBinder.Bind<StorageService>().ToSingleton();
        injectionBinder.Bind<ConfigService>().ToSingleton();

        var purchaseService = new PurchaseService();
        injectionBinder.Bind<PurchaseService>().ToValue(purchaseService);

        var audioService = Singleton.Get<AudioService>();
        audioService.Setup();
        injectionBinder.Bind<AudioService>().ToValue(audioService);

        var backButtonService = Singleton.Get<BackButtonService>();
        backButtonService.Setup();
        injectionBinder.Bind<BackButtonService>().ToValue (backButtonService);

        var videoAdsService = Singleton.Get<MediatingVideoAdsService>();
        videoAdsService.Setup ();
        // The mediating service is bound under IVideoAdsService, so consumers must inject the
        // interface, not the concrete type.
        injectionBinder.Bind<IVideoAdsService>().ToValue (videoAdsService);
    }
}
