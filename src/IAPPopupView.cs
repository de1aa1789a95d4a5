/*
 * Forwards Buy calls with a package id to onBuy listeners.
 */
using System;
using strange.extensions.mediation.impl;

public class IAPPopupView : View
{
    public event Action<string> onBuy = id => { };

    public void Buy(string packageId)
    {
        onBuy(packageId);
    }
}
