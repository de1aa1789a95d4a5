using System;
using System.Collections.Generic;

/// <summary>
/// The current language and the texts injected for each language.
/// </summary>
public class Language
{
    // Exactly the languages of Resources/locale/translations.json.
    public static List<string> supportedLanguages = new List<string> { "en", "de", "fr", "es", "it", "nl", "sv" };

    public static Action OnLanguageChanged = delegate {};

    private static Language _instance;

    public string currentLanguage = "en";

    private Dictionary<string, Dictionary<string, string>> _texts = new Dictionary<string, Dictionary<string, string>>();

    public static Language Instance()
    {
        if (_instance == null)
        {
            _instance = new Language();
        }
        return _instance;
    }

    public static void SetCurrent(string lang)
    {
        Instance().currentLanguage = lang;
    }

    public static string GetCurrent()
    {
        return Instance().currentLanguage;
    }

    public void InjectLanguage(string lang, Dictionary<string, string> texts)
    {
        _texts[lang] = texts;
    }

    /// <summary>
    /// The text in the current language, or the id itself when there is none.
    /// </summary>
    public static string GetText(string id)
    {
        Dictionary<string, string> texts;
        string text;
        if (Instance()._texts.TryGetValue(GetCurrent(), out texts) && texts.TryGetValue(id, out text))
        {
            return text;
        }
        return id;
    }
}
