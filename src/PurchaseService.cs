/*
 * Keeps the package list given to Init and registers the packages' store ids with Stores.AppStore.
 * Buy looks a package up by id and passes its store id and the caller's callback to AppStore.Buy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands the packages to the app store and buys them by package id.
/// </summary>
public class PurchaseService
{
    private List<IAPStorePackageData> _packages = new List<IAPStorePackageData>();

    public void Init(List<IAPStorePackageData> packages)
    {
        Debug.LogFormat("[PurchaseService::Init] Setting up {0} packages", packages.Count);
        _packages = packages;
        Stores.AppStore.Setup(packages.ConvertAll(package => package.storeId));
    }

    public void Buy(string packageId, Action<bool> onResult)
    {
        var package = _packages.Find(obj => obj.id == packageId);
        // An unknown id still gets a callback with false. Before Init the list is empty, so every
        // Buy reports false.
        if (package == null)
        {
            Debug.LogErrorFormat("[PurchaseService::Buy] Unknown package id={0}", packageId);
            onResult(false);
            return;
        }

        Debug.LogFormat("[PurchaseService::Buy] Buying package id={0} storeId={1}", packageId, package.storeId);
        Stores.AppStore.Buy(package.storeId, onResult);
    }
}
