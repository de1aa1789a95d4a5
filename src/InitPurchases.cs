/*
 * Turns each configured purchase package into store package data and hands the whole list to the
 * purchase service in configuration order.
 */
using System.Collections.Generic;
using UnityEngine;

public class InitPurchases : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public Configuration configuration { get; set; }

    [Inject]
    public PurchaseService purchaseService { get; set; }

    [Inject]
    public UserState userState { get; set; }

    public override void Execute()
    {
        Debug.Log("[InitPurchases] Init purchases");

        var packageDatas = new List<IAPStorePackageData>();

        foreach (var package in configuration.purchases.packages)
        {
            // Only id and storeId are copied; other package fields stay in Configuration.
            packageDatas.Add(new IAPStorePackageData { id = package.id, storeId = package.storeId });
        }

        purchaseService.Init(packageDatas);
    }
}
