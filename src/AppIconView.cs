using System;
using UnityEngine;

/// <summary>
/// The numeric value of each member is sent as the "appId" analytics parameter in
/// ParentAreaMediator, so inserting or reordering members changes the reported numbers (Chomp is
/// currently 4).
/// </summary>
public enum AppId
{
    LittleFireStation,
    LittleBuilders,
    NightyNight,
    AnimalDoctor,
    Chomp,
    Dinotrux,
    DreamworksFriends,
    MovieCreator,
    NightyNightForrest,
    LittleFoxMusicBox,
    NighyNightCircus,
    Orchard,
    PettingZoo,
    PonyStyleBox,
    RhinoHero,
    Unicorn,
    LittlePolicestation,
    LittleFoxTrain,
    LittleHospital
}

public static class AppIdUtils
{
    private const string IOS_URL_START = "itms-apps://itunes.apple.com/app/";
	private const string IOS_URL_END = "?mt=8&at=AFFILIATE_TOKEN&ct=cl_firestation";

    /// <summary>
    /// Any value without a case, such as a cast integer like (AppId)99, falls to the default branch
    /// and gets an https Google Play developer page instead of an app page.
    /// </summary>
    public static string AppStoreURL(this AppId appId) {
        switch (appId) {
            case AppId.LittleFireStation: return "market://details?id=com.dortetro.firestation";
            case AppId.LittleBuilders: return "market://details?id=com.dortetro.littlebuilders";
            case AppId.NightyNight: return "market://details?id=com.dortetro.nightynight";
            case AppId.AnimalDoctor: return "market://details?id=com.dortetro.animaldoctor";
            case AppId.Chomp: return "market://details?id=air.com.dortetro.chomp";
            case AppId.Dinotrux: return "market://details?id=com.dortetro.Dinotrux2";
            case AppId.DreamworksFriends: return "market://details?id=com.dortetro.wakeup";
            case AppId.MovieCreator: return "market://details?id=com.dortetro.moviestudio";
            case AppId.NightyNightForrest: return "market://details?id=com.dortetro.nightynight3";
            case AppId.LittleFoxMusicBox: return "market://details?id=com.dortetro.littlefox";
            case AppId.NighyNightCircus: return "market://details?id=com.mobileventures.NightyNightCircus";
            case AppId.Orchard: return "market://details?id=com.habadigital.obstgarten";
            case AppId.PettingZoo: return "market://details?id=air.dortetro.pettingzoo";
            case AppId.PonyStyleBox: return "market://details?id=com.redrabbitanimation.PonyStyleBox";
            case AppId.RhinoHero: return "market://details?id=com.dortetro.rhinohero";
            case AppId.Unicorn: return "market://details?id=com.habadigital.Unicorn";
            case AppId.LittlePolicestation: return "market://details?id=com.dortetro.littlepolicestation";
            case AppId.LittleFoxTrain: return "market://details?id=com.dortetro.train";
            case AppId.LittleHospital: return "market://details?id=com.dortetro.hospital";
            default: return "https://play.google.com/store/apps/dev?id=PLAY_DEVELOPER_ID";
        }
    }
}

public class AppIconView : MonoBehaviour
{
    /// <summary>
    /// Starts with an empty handler, so OnTouch can invoke it without a null check even when
    /// nothing has subscribed yet.
    /// </summary>
    public event Action<AppId> onTouch = a => { };

    public AppId id;

    /// <summary>
    /// Forwards only the id set on this component. ParentAreaView.Setup subscribes each child
    /// icon's event to this.
    /// </summary>
    public void OnTouch() {
        onTouch(id);
    }
}
