/// <summary>
/// Holds the chosen uniform and region id; CharacterSkinId.Default aliases
/// CharacterUniformId.Default.
/// </summary>
public class Localization
{
    public static class CharacterSkinId
    {
        public const CharacterUniformId Default = CharacterUniformId.Default;
    }

    public CharacterUniformId uniformId;
    public string regionId;
}
