/// <summary>
/// Picks the characters' uniform and the region ("eu" or "us") of the vehicles' look for a
/// language. European are the languages that get the European sounds.
/// </summary>
public static class SpineSkinLocalizationUtils
{
    public static CharacterUniformId LanguageToUniform(string lang)
    {
        return AudioIdHelper.UseEuropeanSound(lang) ? CharacterUniformId.European : CharacterUniformId.American;
    }

    public static string LanguageToRegion(string lang)
    {
        return AudioIdHelper.UseEuropeanSound(lang) ? "eu" : "us";
    }
}
