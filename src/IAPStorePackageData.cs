/// <summary>
/// Pairs a package id with the id the app store uses for it.
/// </summary>
public class IAPStorePackageData
{
    public string id;
    public string storeId;
}
