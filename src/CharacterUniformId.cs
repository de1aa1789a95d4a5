/// <summary>
/// Default means "not chosen yet": ChangeLanguage then picks the uniform that fits the language.
/// </summary>
public enum CharacterUniformId
{
    Default,
    European,
    American
}
