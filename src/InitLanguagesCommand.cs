/*
 * Chooses the user's language when none is saved, preferring the system language if it is
 * supported and falling back to en. It then dispatches LANGUAGE_CHANGED on every run, even when a
 * saved language was kept.
 */
using UnityEngine;

public class InitLanguagesCommand : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public UserState userState { get; set; }

    [Inject]
    public Localization localization { get; set; }

    public override void Execute()
    {
        Debug.Log("[InitLanguagesCommand] Initializing languages ...");

        // A saved language is kept as is; only a null or empty value triggers detection.
        if (string.IsNullOrEmpty(userState.language)) {
            var systemLanguage = LanguageHelper.Get2LetterISOCodeFromSystemLanguage();
            if (Language.supportedLanguages.Contains(systemLanguage))
            {
                Debug.LogFormat("[InitLanguagesCommand] Setting language to {0}", systemLanguage);
                userState.language = systemLanguage;
            }
            else {
                Debug.LogFormat("[InitLanguagesCommand] User language ({0}) no available -> Setting default language {1}", systemLanguage, "en");
                userState.language = "en";
            }
        }

        // dispatch, to ensure, that the correct language files are loaded
        dispatcher.Dispatch(EventId.LANGUAGE_CHANGED, userState.language);
    }
}
