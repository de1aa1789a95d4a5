using System;
using System.Collections.Generic;

/// <summary>
/// What is saved about the user (as JSON, with LitJson: public fields only; the uniform is saved
/// as its number).
/// </summary>
public class UserState
{
    public class Collection
    {
        // A property, not a const: LitJson would try to read a const field back and fail. It is
        // written along with the collection and skipped on reading.
        public static int UPGRADE_LEVEL_THREE { get { return 3; } }

        public string id;
        public List<string> collectedItems = new List<string>();
        public int upgradeLevel;
    }

    public class Purchases
    {
        // MissionVehicleId names of the bought vehicles.
        public List<string> vehicles = new List<string>();

        public bool HasBoughtAllVehicles()
        {
            return vehicles.Contains(MissionVehicleId.Helicopter.ToString()) && vehicles.Contains(MissionVehicleId.Boat.ToString());
        }
    }

    public string language;
    public CharacterUniformId uniform;
    public bool musicActive = true;
    public bool sfxActive = true;
    public int sessions;
    public int gameStarts;
    public bool enableVideoAds = true;
    public bool enableSelectVehicle = true;
    public List<Collection> collections = new List<Collection>();
    public Purchases purchases = new Purchases();

    public void Update(UserState other)
    {
        language = other.language;
        uniform = other.uniform;
        musicActive = other.musicActive;
        sfxActive = other.sfxActive;
        sessions = other.sessions;
        gameStarts = other.gameStarts;
        enableVideoAds = other.enableVideoAds;
        enableSelectVehicle = other.enableSelectVehicle;
        collections = other.collections;
        purchases = other.purchases;
    }

    /// <summary>
    /// The truck, plus the bought vehicles.
    /// </summary>
    public List<MissionVehicleId> GetUnlockedVehicles()
    {
        var vehicles = new List<MissionVehicleId> { MissionVehicleId.Truck };
        foreach (var vehicleId in purchases.vehicles)
        {
            MissionVehicleId vehicle;
            if (Enum.TryParse(vehicleId, out vehicle) && !vehicles.Contains(vehicle))
            {
                vehicles.Add(vehicle);
            }
        }
        return vehicles;
    }

    public int GetCollectionUpgradeLevel(string roomId)
    {
        var collection = collections.Find(obj => obj.id == roomId);
        return collection != null ? collection.upgradeLevel : 0;
    }

    public void AddItemToCollection(string itemId, string collectionId)
    {
        var collection = collections.Find(obj => obj.id == collectionId);
        if (collection == null)
        {
            collection = new Collection { id = collectionId };
            collections.Add(collection);
        }
        if (!collection.collectedItems.Contains(itemId))
        {
            collection.collectedItems.Add(itemId);
        }
    }
}
