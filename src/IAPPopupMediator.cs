/*
 * Buys a package when the popup view asks for one. PurchaseService reports the result. On success,
 * the matching configured package goes into Purchase.packageToAdd, and then PURCHASE_ADD_PACKAGE
 * is dispatched.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class IAPPopupMediator : EventMediator
{
    [Inject]
    public IAPPopupView view { get; set; }

    [Inject]
    public PurchaseService purchaseService { get; set; }

    [Inject]
    public Purchase purchase { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    public override void OnRegister()
    {
        base.OnRegister();
        view.onBuy += OnBuy;
    }

    private void OnDestroy()
    {
        view.onBuy -= OnBuy;
    }

    private void OnBuy(string packageId)
    {
        purchaseService.Buy(packageId, paid =>
        {
            Debug.LogFormat("[IAPPopupMediator::OnBuy] Package id={0} paid={1}", packageId, paid);
            if (paid)
            {
                // packageToAdd is set before the dispatch, so it is already in place when
                // listeners run.
                purchase.packageToAdd = configuration.purchases.packages.Find(package => package.id == packageId);
                dispatcher.Dispatch(EventId.PURCHASE_ADD_PACKAGE);
            }
        });
    }
}
