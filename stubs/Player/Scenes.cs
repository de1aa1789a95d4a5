// Stand-in for the game's scenes (scenes are not written as files): each builder makes the objects that the scene's
// scripts reference, with the fields an editor would set, named so that a user can address them.
using DorteTro;
using DorteTro.Shared.Pool;
using DranoZa;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Scenes
    {
        public static void Register()
        {
            Engine.sceneBuilders[SceneNames.Init] = BuildInit;
            Engine.sceneBuilders[SceneNames.PERSISTENT_UI] = BuildPersistentUI;
            Engine.sceneBuilders[SceneNames.Home] = BuildHome;
            Engine.sceneBuilders[SceneNames.Settings] = BuildSettings;
            Engine.sceneBuilders[SceneNames.Credits] = BuildCredits;
            Engine.sceneBuilders[SceneNames.House] = BuildHouse;
            Engine.sceneBuilders[SceneNames.MISSION_TRUCK_COUNTRYSIDE] = BuildTruckMission;
            Engine.sceneBuilders[SceneNames.MISSION_TRUCK_CITY] = BuildTruckMission;
            Engine.sceneBuilders[SceneNames.MISSION_TRUCK_FOREST] = BuildTruckMission;
        }

        private static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform);
            }
            go.SetActive(active);
            return go;
        }

        private static T Obj<T>(string name, GameObject parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        private static Text Label(string name, GameObject parent, string textId = null)
        {
            var text = Obj<Text>(name, parent);
            if (textId != null)
            {
                text.gameObject.AddComponent<TextIDHelper>().textID = textId;
            }
            return text;
        }

        private static GameObject Trigger(string name, GameObject parent, MonoBehaviour target)
        {
            var trigger = Obj<EventTrigger>(name, parent);
            trigger.target = target;
            return trigger.gameObject;
        }

        private static void BuildInit()
        {
            var root = Obj<GameRoot>("GameRoot");
            Obj<InitView>("Init", root.gameObject);
        }

        private static void BuildPersistentUI()
        {
            var gate = Obj<FSGateView>("Gate");
            gate.container = Obj("GateContainer", gate.gameObject, false);
            gate.headline = Label("GateHeadline", gate.container, "gate_headline");
            gate.task = Label("GateTask", gate.container);
            gate.result = Label("GateResult", gate.container);

            var parentArea = Obj<ParentAreaView>("ParentArea");
            parentArea.parentGate = gate;
            parentArea.content = Obj("ParentAreaContent", parentArea.gameObject, false);
            Label("ParentAreaTitle", parentArea.content, "parentarea_title");
            Label("ParentAreaMoreApps", parentArea.content, "parentarea_moreapps");
            Label("ParentAreaTeam", parentArea.content, "parentarea_team");
            Label("ParentAreaRateUs", parentArea.content, "parentarea_rateus");
            Label("ParentAreaNewsletter", parentArea.content, "parentarea_newsletter");
            Obj<AppIconView>("AppIcon_RhinoHero", parentArea.content).id = AppId.RhinoHero;
            Obj<AppIconView>("AppIcon_LittleBuilders", parentArea.content).id = AppId.LittleBuilders;
            parentArea.moreAppsScreen = Obj("MoreApps", parentArea.gameObject, false);
            Label("MoreAppsTitle", parentArea.moreAppsScreen, "parentarea_moreapps");
            Obj<AppIconView>("AppIcon_AnimalDoctor", parentArea.moreAppsScreen).id = AppId.AnimalDoctor;
            parentArea.teamScreen = Obj("Team", parentArea.gameObject, false);
            Label("TeamTitle", parentArea.teamScreen, "parentarea_team");

            var rateUs = Obj<RateUsView>("RateUs");
            rateUs.parentGate = gate;
            rateUs.content = Popup("RateUsContent", rateUs.gameObject, null);
            rateUs.likeUsPopup = Popup("LikeUs", rateUs.content.gameObject, "rateus_like");
            rateUs.rateUsPopup = Popup("RatePopup", rateUs.content.gameObject, "rateus_rate");
            rateUs.supportPopup = Popup("SupportPopup", rateUs.content.gameObject, "rateus_support");

            var transition = Obj<UITransitionView>("Transition");
            transition.cover = Obj<CanvasGroup>("TransitionCover", transition.gameObject, false);
        }

        private static FadeableCanvasGroup Popup(string name, GameObject parent, string textId)
        {
            var popup = Obj(name, parent, false);
            popup.AddComponent<CanvasGroup>();
            if (textId != null)
            {
                Label(name + "Text", popup, textId);
            }
            return popup.AddComponent<FadeableCanvasGroup>();
        }

        private static void BuildHome()
        {
            var home = Obj<HomeView>("Home");
            home.content = Obj("HomeContent", home.gameObject);
            Label("HomePlay", home.content, "home_play");
            Label("HomeSettings", home.content, "home_settings");
            Label("HomeParents", home.content, "home_parents");
        }

        private static void BuildSettings()
        {
            var settings = Obj<SettingsView>("Settings");
            Label("SettingsTitle", settings.gameObject, "settings_title");
            settings.musicToggle = SettingsToggle("MusicToggle", settings.gameObject, "settings_music");
            settings.soundFXToggle = SettingsToggle("SoundToggle", settings.gameObject, "settings_sound");
            settings.videoAdsToggle = SettingsToggle("VideoAdsToggle", settings.gameObject, "settings_videoads");
            settings.selectVehicleToggle = SettingsToggle("SelectVehicleToggle", settings.gameObject, "settings_selectvehicle");
            Label("SettingsUniform", settings.gameObject, "settings_uniform");
            settings.uniformText = Label("Uniform", settings.gameObject);
            Label("SettingsLanguage", settings.gameObject, "settings_language");
            settings.languageText = Label("Language", settings.gameObject);
            Label("SettingsCredits", settings.gameObject, "settings_credits");
            Label("SettingsReset", settings.gameObject, "settings_reset");
        }

        private static Toggle SettingsToggle(string name, GameObject parent, string textId)
        {
            var toggle = Obj<Toggle>(name, parent);
            Label(name + "Label", toggle.gameObject, textId);
            return toggle;
        }

        private static void BuildCredits()
        {
            var credits = Obj<CreditsView>("Credits");
            Label("CreditsTitle", credits.gameObject, "credits_title");
        }

        private static void BuildHouse()
        {
            Obj<HouseView>("House");

            var hiddenObject = Obj<HiddenObjectView>("HiddenObject");
            Label("HiddenObjectFind", hiddenObject.gameObject, "house_find");
            hiddenObject.currentItemText = Label("CurrentItem", hiddenObject.gameObject);

            var selectVehicle = Obj<SelectVehicleView>("SelectVehicle");
            selectVehicle.content = Obj("SelectVehicleContent", selectVehicle.gameObject, false);
            Label("SelectVehicleTitle", selectVehicle.content, "selectvehicle_title");
            selectVehicle.truckButton = VehicleButton("Truck", selectVehicle.content);
            selectVehicle.helicopterButton = VehicleButton("Helicopter", selectVehicle.content);
            selectVehicle.boatButton = VehicleButton("Boat", selectVehicle.content);

            var iap = Obj<IAPPopupView>("IAPPopup");
            Label("IAPTitle", iap.gameObject, "iap_title");
        }

        private static GameObject VehicleButton(string vehicle, GameObject parent)
        {
            var button = Label(vehicle, parent);
            button.text = vehicle;
            return button.gameObject;
        }

        private static CharacterSpineController Character(string name, GameObject parent, out GameObject container)
        {
            container = Obj(name, parent);
            var spine = container.AddComponent<CharacterSpineController>();
            spine.skeletonAnimation = container.AddComponent<SkeletonAnimation>();
            spine.baseSkinId = "crew";
            return spine;
        }

        private static CharacterMovementPosition Marker(string name, GameObject parent, float x, float y = 0f)
        {
            var marker = Obj<CharacterMovementPosition>(name, parent);
            marker.transform.localPosition = new Vector3(x, y);
            return marker;
        }

        private static void BuildTruckMission()
        {
            var location = Obj<CatMissionLocation>("Location");
            location.transform.position = new Vector3(60f, 0f);
            location.gameObject.AddComponent<SceneryElement>().width = 20f;
            location.catSkin = "cat";
            location.touchTrigger = Trigger("LocationTouch", location.gameObject, location);
            location.touchTrigger.SetActive(false);

            var truck = Obj<TruckController>("Truck");
            location.truck = truck;
            truck.spineController = truck.gameObject.AddComponent<TruckSpineController>();
            truck.spineController.skeletonAnimation = truck.gameObject.AddComponent<SkeletonAnimation>();
            truck.wheelJoints = new[] { Wheel("WheelFront", truck.gameObject, 2f), Wheel("WheelBack", truck.gameObject, -2f) };
            truck.truck = Obj<Rigidbody2D>("TruckBody", truck.gameObject).gameObject;
            truck.truck.AddComponent<SpringJoint2D>();
            truck.fixedLadder = Obj<Rigidbody2D>("FixedLadder", truck.gameObject).gameObject;
            truck.movableLadder = Obj("MovableLadder", truck.fixedLadder);
            truck.touchTrigger = Trigger("TruckTouch", truck.gameObject, truck);

            var camera = Obj<ObjectFollower>("Camera");
            camera.target = truck.transform;
            truck.objectFollower = camera;

            var cat = Obj<CatController>("Cat", location.gameObject);
            cat.container = Obj("CatContainer", cat.gameObject);
            cat.spineController = cat.container.AddComponent<CatSpineController>();
            cat.spineController.skeletonAnimation = cat.container.AddComponent<SkeletonAnimation>();
            cat.leaf_jump_feedback_particles = Obj<ParticleSystem>("Leaves", cat.gameObject);
            cat.jumpToPosition = Marker("CatJumpTo", location.gameObject, -3f);
            cat.idlePositions = new CharacterMovementPosition[0];
            cat.container.transform.localPosition = new Vector3(0f, 8f);
            location.cat = cat;
            location.staffLeft = Marker("StaffLeft", location.gameObject, -6f);
            location.staffRight = Marker("StaffRight", location.gameObject, -1f);
            location.catPosition = Marker("CatPosition", location.gameObject, 0f, 8f);

            var characters = Obj<CatMissionCharacterController>("Characters", location.gameObject);
            location.characters = characters;
            characters.truck = truck;
            characters.cat = cat;
            characters.staffRoot = Obj("Staff", location.gameObject);

            var boss = Obj<TruckMissionBossController>("Boss", location.gameObject);
            boss.spineController = Character("BossCharacter", boss.gameObject, out boss.characterContainer);
            boss.startPosition = Marker("BossStart", truck.gameObject, -1f);
            boss.finalPosition = Marker("BossFinal", location.gameObject, -8f);
            characters.boss = boss;

            characters.staffLead = Staff("StaffLead", location.gameObject, truck);
            characters.staffPrefab = Staff("StaffPrefab", location.gameObject, truck).gameObject;
            characters.staffPrefab.SetActive(false);

            var spawner = Obj<SceneryElementSpawner>("Scenery");
            spawner.positionAnchor = truck.transform;
            spawner.deactivatePrefabsOnAwake = true;
            spawner.prefabs = new[] { SceneryPrefab("SceneryField", spawner.gameObject), SceneryPrefab("SceneryHouses", spawner.gameObject) };

            var puddle = Obj<MissionPuddleController>("Puddle");
            puddle.gameObject.AddComponent<BoxCollider2D>();
            puddle.transform.position = new Vector3(20f, 0f);
            puddle.pool = Obj<PrefabInstancePool>("SplashPool", puddle.gameObject);
            puddle.pool.prefab = Obj<ParticleSystem>("Splash", puddle.pool.gameObject, false).gameObject;

            var finished = Obj<FinishedMissionView>("FinishedMission");
            finished.content = Obj("FinishedContent", finished.gameObject, false);
            finished.backgroundImage = Obj<Image>("FinishedBackground", finished.content);
            Label("FinishedContinue", finished.content, "mission_continue");

            var mission = location.gameObject.AddComponent<MissionView>();
            mission.location = location;
            mission.sceneryElementSpawners = new[] { spawner };
            mission.crewSize = 3;
            mission.driveDuration = 5f;
            mission.missionDuration = 3f;
        }

        private static WheelJoint2D Wheel(string name, GameObject truck, float x)
        {
            var wheel = Obj<WheelJoint2D>(name, truck);
            wheel.transform.localPosition = new Vector3(x, -1f);
            wheel.gameObject.AddComponent<TruckWheel>();
            wheel.gameObject.AddComponent<BoxCollider2D>();
            return wheel;
        }

        private static CatMissionStaffController Staff(string name, GameObject parent, TruckController truck)
        {
            var staff = Obj<CatMissionStaffController>(name, parent);
            staff.spineCharacterController = Character(name + "Character", staff.gameObject, out staff.characterContainer);
            staff.truckStartPosition = Marker("TruckStart", staff.gameObject, 0f, 1f).gameObject;
            staff.truckGroundPosition = Marker("TruckGround", staff.gameObject, -1f).gameObject;
            staff.truckBackPosition = Marker("TruckBack", staff.gameObject, -3f, 1f).gameObject;
            staff.truckCornerPosition = Marker("TruckCorner", staff.gameObject, -3f, 2f).gameObject;
            staff.truckLadderBasketPosition = Marker("LadderBasket", staff.gameObject, 0f, 8f).gameObject;
            return staff;
        }

        private static GameObject SceneryPrefab(string name, GameObject parent)
        {
            var element = Obj<SceneryElement>(name, parent);
            element.width = 20f;
            return element.gameObject;
        }
    }
}
