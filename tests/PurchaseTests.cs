/*
 * Checks in-app purchases through GameHost. Every configured package is registered with the store
 * at start, and an unpaid or unknown purchase changes nothing. A paid purchase queues its mission
 * scenes as suggestions and saves the user. Saves counts save messages in the accumulated output,
 * so tests compare the count before and after an action.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GameHost;

public class PurchaseTests
{
    private static int Saves() { return Regex.Matches(Output, "Saving data with key = user_state").Count; }

    /// <summary>Buys a package with the store answering paid, which only the tests set.</summary>
    private static void BuyPaid(string package)
    {
        // The flag is static, so finally resets it even when the tap throws, and later tests stay
        // unpaid.
        Stores.AppStore.paid = true;
        try
        {
            Do("tap IAPPopup Buy " + package);
        }
        finally
        {
            Stores.AppStore.paid = false;
        }
    }

    [Fact]
    public void StoreKnowsEveryPackageAndAnUnpaidPurchaseAddsNothing()
    {
        FirstStart();
        var packages = Model<Configuration>().purchases.packages;
        Assert.NotEmpty(packages);
        Assert.All(packages, p => Assert.Contains("[AppStore] Product storeId=" + p.storeId, Output));

        Do("tap Home OnHouse");
        var saves = Saves();
        Do("tap IAPPopup Buy package_city");
        // The store reports the purchase as unpaid, so no suggestions are queued and no save
        // happens.
        Assert.Contains("storeId=com.example.package.city paid=False", Output);
        Assert.Empty(Model<Mission>().suggestedSceneIds);
        Assert.Equal(saves, Saves());
    }

    [Fact]
    public void PaidPurchaseQueuesItsMissionsSavesAndLeadsTheNextChoice()
    {
        FirstStart();
        Do("tap Home OnHouse");
        var mission = Model<Mission>();
        var saves = Saves();
        BuyPaid("package_forest");
        // The package's scenes are queued in their order, the user is saved once and the pending
        // package is cleared.
        Assert.Equal(new[] { "truck_forest", "truck_countryside" }, mission.suggestedSceneIds);
        Assert.Equal(saves + 1, Saves());
        Assert.Null(Model<Purchase>().packageToAdd);

        Dispatch(EventId.MISSION_SELECT_SCENE);
        // The next plain selection takes the first suggestion and removes only that one.
        Assert.Equal("truck_forest", mission.selectedScene.id);
        Assert.Equal(new[] { "truck_countryside" }, mission.suggestedSceneIds);
    }

    [Fact]
    public void UnknownPackagesAndMissingPackagesLogErrorsAndChangeNothing()
    {
        FirstStart();
        Do("tap Home OnHouse");
        var saves = Saves();
        BuyPaid("package_moon");
        // With nothing pending, this dispatch logs the second error, and errors must hold exactly
        // both messages in order.
        Dispatch(EventId.PURCHASE_ADD_PACKAGE);
        Assert.Equal(new[] { "[PurchaseService::Buy] Unknown package id=package_moon", "[AddPackage] No package to add" }, errors);
        Assert.Empty(Model<Mission>().suggestedSceneIds);
        Assert.Equal(saves, Saves());
    }
}
