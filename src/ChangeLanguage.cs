using UnityEngine;
using strange.extensions.command.impl;
using LitJson;
using System.Collections.Generic;

public class ChangeLanguage: EventCommand
{
	[Inject]
    public UserState userState { get; set; }

	[Inject]
	public StorageService storageService { get; set; }

    [Inject]
    public Localization localization { get; set; }
    
	public override void Execute()
	{
		string language = (string)evt.data;
		userState.language = language; 
        
        // I18N: If character hasn't been selected then update character uniform based on language, otherwise leave character uniform as-is
        if (userState.uniform == Localization.CharacterSkinId.Default) {
            localization.uniformId = userState.uniform = SpineSkinLocalizationUtils.LanguageToUniform(userState.language);
        }

		dispatcher.Dispatch(EventId.SAVE_USER_STATE);

		Language.SetCurrent(language);

        // I18N: Make sure that the Spine skins are updated based on new language
        localization.regionId = SpineSkinLocalizationUtils.LanguageToRegion(userState.language);

		InitLanguageFiles();
    }

	void InitLanguageFiles()
	{
		// Reads back the language set just above.
		string languageKey = Language.GetCurrent();

		// Expects a JSON array at Resources/locale/translations; if it is absent, only
		// SetUpLocalization runs.
		TextAsset langFiles = Resources.Load("locale/translations", typeof(TextAsset)) as TextAsset;

		if (langFiles != null)
		{
			
			JsonData[] items = JsonMapper.ToObject<JsonData[]>(langFiles.text);
			Dictionary<string, string> translations = new Dictionary<string, string>();

			foreach (JsonData item in items)
			{
				string id = (string)item["id"];
				string translation = string.Empty;
				
				// Falls back to English, then to an empty string, when the current language has no
				// entry.
				if (item.ContainsKey(languageKey))
				{
					translation = (string)item[languageKey];
				}
				else if (item.ContainsKey("en"))
				{
					translation = (string)item["en"];
				}
				else
				{
					translation = string.Empty;
				}

				// An id given twice takes its later text.
				translations[id] = translation;
			}

			Language.Instance().InjectLanguage(languageKey, translations);
		}

		DorteTro.LanguageHelper.SetUpLocalization(languageKey);
	}
}
