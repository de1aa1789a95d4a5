/// <summary>
/// Holds the package that IAPPopupMediator sets after a paid purchase.
/// </summary>
public class Purchase
{
    public Configuration.Purchase.Package packageToAdd;
}
