/*
 * Returns true only for the codes de, fr, it, nl and sv; any other code, null included, gives
 * false.
 */
using DorteTro;

public static class AudioIdHelper
{
    public static bool UseEuropeanSound(string languageId)
    {
        switch (languageId)
        {
            case "de":
            case "fr":
            case "it":
            case "nl":
            case "sv":
                return true;

            default:
                return false;
        }
    }
}
