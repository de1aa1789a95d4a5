/*
 * Loads the translation strings for one language into the Language class. SetUpLocalization picks
 * a two-letter code, falling back to the device language and then to English, and sets it as
 * current. It then calls InitLanguageFiles, which reads the JSON translation table from Resources.
 * InitLanguageFiles builds an id-to-text map for the current language only and injects it into
 * Language. It then raises Language.OnLanguageChanged so listeners such as TextIDHelper can
 * refresh their text. Get2LetterISOCodeFromSystemLanguage turns Unity's SystemLanguage enum into
 * the code used as the table's column keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace DorteTro
{
    public class LanguageHelper
    {
        /// <summary>
        /// Resources.Load takes this name without a file extension, under the locale folder.
        /// </summary>
        public const string LOCALIZATION_FILE_NAME = "translations";

        // sets up localization which means setting the current 
        // language and initializing the language file
        //
        // if iso is null the current device langauge is used
        // if device language is not supported fallback will be english
        public static void SetUpLocalization(string isoLanguageCode = null)
        {
            if (isoLanguageCode == null)
            {
                isoLanguageCode = Get2LetterISOCodeFromSystemLanguage();
            }

            // Example: a device set to Thai yields "th"; if Language.supportedLanguages lacks
            // "th", "en" is used instead.
            if (!Language.supportedLanguages.Contains(isoLanguageCode))
            {
                isoLanguageCode = "en";
            }

            Debug.LogFormat("[SetUpLocalization] Setting up localization for id={0}", isoLanguageCode);
            // The current language must be set before InitLanguageFiles, because that method reads
            // Language.GetCurrent() to choose which column to extract.
            Language.SetCurrent(isoLanguageCode);
            InitLanguageFiles();
        }

        public static void InitLanguageFiles()
        {
            // Yields null when no such text asset exists; the else branch then only logs a
            // warning.
            TextAsset json = (TextAsset)Resources.Load("locale/" + LOCALIZATION_FILE_NAME, typeof(TextAsset));

            if (json != null)
            {
                // The file must be a JSON array of objects, each with an "id" string and one
                // string field per language code, for example {"id":"k1","en":"...","de":"..."}.
                JsonData[] translations = JsonMapper.ToObject<JsonData[]>(json.text);

                // load all translations and store them in a dictionary
                Dictionary<string, string> languageMap = new Dictionary<string, string>();

                string currentLanguage = Language.GetCurrent();

                // store messages in dictionary by id
                foreach (JsonData translationEntry in translations)
                {
                    string key = (string)translationEntry["id"];
                    string value = string.Empty;

                    // Lookup order is current language, then "en", then empty string. Example:
                    // current "fr" and entry {"id":"k1","en":"Hi"} gives "Hi", while an entry with
                    // neither key gives "".
                    if (((IDictionary)translationEntry).Contains(currentLanguage))
                    {
                        value = (string)translationEntry[currentLanguage];
                    }
                    else if (((IDictionary)translationEntry).Contains("en"))
                    {
                        value = (string)translationEntry["en"];
                    }
                    else
                    {
                        value = string.Empty;
                    }

                    // On duplicate ids the later entry overwrites the earlier one; the warning is
                    // the only sign of this.
                    if (languageMap.ContainsKey(key))
                    {
                        Debug.LogWarningFormat("[InitLanguageFiles] Replacing content for key={0}", key);
                    }
                    languageMap[key] = value;
                }

                // Only the current language's strings are injected, so switching language needs
                // another InitLanguageFiles call, which SetUpLocalization makes. The change
                // notification comes after the injection so that listeners read the new strings.
                Language.Instance().InjectLanguage(currentLanguage, languageMap);
                Language.OnLanguageChanged();
            }
            else
            {
                // Language is left untouched and no change is announced when the asset is missing.
                Debug.LogWarningFormat("[InitLanguageFiles] Failed to open localization file");
            }
        }

        /// <summary>
        /// Languages without a case fall through and keep the initial "en". For example,
        /// ChineseTraditional gives "en", while Chinese and ChineseSimplified both give "zh".
        /// </summary>
        public static string Get2LetterISOCodeFromSystemLanguage()
        {
            string lang2LetterISOCode = "en";
            var systemLang = Application.systemLanguage;

            switch (systemLang)
            {
                case SystemLanguage.Afrikaans:  lang2LetterISOCode = "af"; break;
                case SystemLanguage.Arabic:		lang2LetterISOCode = "ar"; break;
                case SystemLanguage.Basque:		lang2LetterISOCode = "eu"; break;
                case SystemLanguage.Belarusian:	lang2LetterISOCode = "be"; break;
                case SystemLanguage.Bulgarian:	lang2LetterISOCode = "bg"; break;
                case SystemLanguage.Catalan:	lang2LetterISOCode = "ca"; break;
                case SystemLanguage.Chinese:	lang2LetterISOCode = "zh"; break;
                case SystemLanguage.ChineseSimplified: lang2LetterISOCode = "zh"; break;
                case SystemLanguage.Czech:		lang2LetterISOCode = "cs"; break;
                case SystemLanguage.Danish:		lang2LetterISOCode = "da"; break;
                case SystemLanguage.Dutch:		lang2LetterISOCode = "nl"; break;
                case SystemLanguage.English:	lang2LetterISOCode = "en"; break;
                case SystemLanguage.Estonian:	lang2LetterISOCode = "et"; break;
                case SystemLanguage.Faroese:	lang2LetterISOCode = "fo"; break;
                case SystemLanguage.Finnish:	lang2LetterISOCode = "fi"; break;
                case SystemLanguage.French:		lang2LetterISOCode = "fr"; break;
                case SystemLanguage.German:		lang2LetterISOCode = "de"; break;
                case SystemLanguage.Greek:		lang2LetterISOCode = "el"; break;
                // Hebrew maps to the older code "iw" and Indonesian to "in", so the translation
                // file and supportedLanguages must use those keys.
                case SystemLanguage.Hebrew:		lang2LetterISOCode = "iw"; break;
                case SystemLanguage.Hungarian:	lang2LetterISOCode = "hu"; break;
                case SystemLanguage.Icelandic:	lang2LetterISOCode = "is"; break;
                case SystemLanguage.Indonesian:	lang2LetterISOCode = "in"; break;
                case SystemLanguage.Italian:	lang2LetterISOCode = "it"; break;
                case SystemLanguage.Japanese:	lang2LetterISOCode = "ja"; break;
                case SystemLanguage.Korean:		lang2LetterISOCode = "ko"; break;
                case SystemLanguage.Latvian:	lang2LetterISOCode = "lv"; break;
                case SystemLanguage.Lithuanian:	lang2LetterISOCode = "lt"; break;
                case SystemLanguage.Norwegian:	lang2LetterISOCode = "no"; break;
                case SystemLanguage.Polish:		lang2LetterISOCode = "pl"; break;
                case SystemLanguage.Portuguese:	lang2LetterISOCode = "pt"; break;
                case SystemLanguage.Romanian:	lang2LetterISOCode = "ro"; break;
                case SystemLanguage.Russian:	lang2LetterISOCode = "ru"; break;
                case SystemLanguage.SerboCroatian:	lang2LetterISOCode = "sh"; break;
                case SystemLanguage.Slovak:		lang2LetterISOCode = "sk"; break;
                case SystemLanguage.Slovenian:	lang2LetterISOCode = "sl"; break;
                case SystemLanguage.Spanish:	lang2LetterISOCode = "es"; break;
                case SystemLanguage.Swedish:	lang2LetterISOCode = "sv"; break;
                case SystemLanguage.Thai:		lang2LetterISOCode = "th"; break;
                case SystemLanguage.Turkish:	lang2LetterISOCode = "tr"; break;
                case SystemLanguage.Ukrainian:	lang2LetterISOCode = "uk"; break;
                case SystemLanguage.Unknown:	lang2LetterISOCode = "en"; break;
                case SystemLanguage.Vietnamese:	lang2LetterISOCode = "vi"; break;
            }

            return lang2LetterISOCode;
        }
    }
}
