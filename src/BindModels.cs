/*
 * Registers the game's data models for injection. Most are singletons created when first injected,
 * while UserState and UIState are bound to instances built here.
 */
using DorteTro;
using UnityEngine;

public class BindModels : strange.extensions.command.impl.EventCommand
{
    public override void Execute()
    {
        Debug.Log("[BindModels::Execute] Binding models");

        injectionBinder.Bind<Configuration>().ToSingleton();

        // ToValue binds the instance from Singleton.Get, so both ways of reaching UserState share
        // one object.
        var userState = Singleton.Get<UserState>();
        injectionBinder.Bind<UserState>().ToValue(userState);

        var uiState = new UIState();
        uiState.onPopupStatusChanged += () => dispatcher.Dispatch(EventId.UI_POPUP_STATUS_CHANGED);
        injectionBinder.Bind<UIState>().ToValue(uiState);

        injectionBinder.Bind<Purchase>().ToSingleton();
        injectionBinder.Bind<Localization>().ToSingleton();

        injectionBinder.Bind<HiddenObjects>().ToSingleton();
        injectionBinder.Bind<House>().ToSingleton();

        injectionBinder.Bind<Mission>().ToSingleton();
    }
}
