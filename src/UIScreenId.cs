/// <summary>
/// Ids of the UI screens; None is the first member, so it is the default value.
/// </summary>
public enum UIScreenId
{
    None,
    Home,
    ParentArea,
    RateUs,
    SelectTransport
}
