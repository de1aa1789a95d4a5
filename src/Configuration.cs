/*
 * Turns the hiddenObject, missions and packages sections of the config into typed objects, with
 * one static FromConfigService per nested class. Each one reads its section through
 * ConfigService.Get and casts JSON values directly. The results belong in the hiddenObject,
 * mission and purchases fields. ToStringList converts JSON string arrays for the room item lists
 * and for suggestedMissions.
 */
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The game's settings, parsed from the sections of Resources/config/config.json.
/// </summary>
public class Configuration
{
    public class HiddenObject
    {
        public class Room
        {
            public string id;
            public bool unlocked;
        }

        /// <summary>
        /// Every item id from any room's list, keyed by that id.
        /// </summary>
        public Dictionary<string, HiddenObjects.Item> items = new Dictionary<string, HiddenObjects.Item>();
        public Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        // room id -> the ids of the room's items
        public Dictionary<string, List<string>> collections = new Dictionary<string, List<string>>();
        // one weight per collection upgrade level
        public List<int> drawProbabilities = new List<int>();
        public int amountItemsSpawnMin;
        public int amountItemsSpawnMax;
        public int itemHistoryLength;

        /// <summary>
        /// "hiddenObject": { "rooms": { roomId: { "unlocked", "items": [itemId] } }, "drawProbabilities",
        /// "amountItemsSpawnMin", "amountItemsSpawnMax", "itemHistoryLength" }. A room's items are its collection.
        /// </summary>
        public static HiddenObject FromConfigService(ConfigService configService)
        {
            // LitJson's string indexer throws on an absent key instead of returning null, so every
            // key read below is required.
            var data = configService.Get("hiddenObject");
            var hiddenObject = new HiddenObject();
            foreach (var roomId in data["rooms"].Keys)
            {
                var room = data["rooms"][roomId];
                // LitJson's explicit casts throw InvalidCastException when the JSON type differs,
                // so a quoted "true" here fails.
                hiddenObject.rooms[roomId] = new Room { id = roomId, unlocked = (bool)room["unlocked"] };
                hiddenObject.collections[roomId] = ToStringList(room["items"]);
                // An item id listed by two rooms keeps the roomId of the room read later, while
                // both collections still hold it.
                foreach (var itemId in hiddenObject.collections[roomId])
                {
                    hiddenObject.items[itemId] = new HiddenObjects.Item { id = itemId, roomId = roomId };
                }
            }
            foreach (JsonData probability in data["drawProbabilities"])
            {
                // The int cast requires a JSON integer; a value such as 70.5 throws instead of
                // being rounded.
                hiddenObject.drawProbabilities.Add((int)probability);
            }
            hiddenObject.amountItemsSpawnMin = (int)data["amountItemsSpawnMin"];
            hiddenObject.amountItemsSpawnMax = (int)data["amountItemsSpawnMax"];
            hiddenObject.itemHistoryLength = (int)data["itemHistoryLength"];
            return hiddenObject;
        }
    }

    public class Mission
    {
        public class Scene
        {
            public string id;
            public string name;
            public bool unlocked;
            public MissionVehicleId vehicle;
        }

        public Dictionary<string, Scene> idMissionSceneMap = new Dictionary<string, Scene>();

        /// <summary>
        /// "missions": { sceneId: { "name" (the scene to load), "unlocked", "vehicle" (a MissionVehicleId name) } }
        /// </summary>
        public static Mission FromConfigService(ConfigService configService)
        {
            var data = configService.Get("missions");
            var mission = new Mission();
            foreach (var id in data.Keys)
            {
                // Enum.Parse with two arguments is case-sensitive, so "Truck" maps to Truck while
                // "truck" throws ArgumentException.
                mission.idMissionSceneMap[id] = new Scene
                {
                    id = id,
                    name = (string)data[id]["name"],
                    unlocked = (bool)data[id]["unlocked"],
                    vehicle = (MissionVehicleId)Enum.Parse(typeof(MissionVehicleId), (string)data[id]["vehicle"])
                };
            }
            return mission;
        }
    }

    public class Purchase
    {
        public class Package
        {
            public string id;
            public string storeId;
            public List<string> suggestedMissions;
        }

        public List<Package> packages = new List<Package>();

        /// <summary>
        /// "packages": [ { "id", "storeId", "suggestedMissions": [sceneId] } ]
        /// </summary>
        public static Purchase FromConfigService(ConfigService configService)
        {
            var purchase = new Purchase();
            // The packages stay in config order, and Find in IAPPopupMediator returns the first
            // one with a matching id.
            foreach (JsonData package in configService.Get("packages"))
            {
                purchase.packages.Add(new Package
                {
                    id = (string)package["id"],
                    storeId = (string)package["storeId"],
                    suggestedMissions = ToStringList(package["suggestedMissions"])
                });
            }
            return purchase;
        }
    }

    public HiddenObject hiddenObject;
    public Mission mission;
    public Purchase purchases;

    /// <summary>
    /// Each element is cast to string. A number in the array throws InvalidCastException rather
    /// than being converted, and an empty array gives an empty list.
    /// </summary>
    private static List<string> ToStringList(JsonData data)
    {
        var list = new List<string>();
        foreach (JsonData entry in data)
        {
            list.Add((string)entry);
        }
        return list;
    }
}
