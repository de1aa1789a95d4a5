/// <summary>
/// Plain data pairing a uniform with a region string for a character skin.
/// </summary>
public class CharacterSkinData
{
    public CharacterUniformId uniform;
    public string region;
}
