/*
 * Runs the startup sequence in this order: config, user, languages, then unlocking. Unlocking
 * therefore reads the loaded configuration, and language detection sees the restored user. Back
 * button presses are turned into BACK_BUTTON_PRESSED events.
 */
using UnityEngine;

public class StartCommand : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public BackButtonService backButtonService { get; set; }

    public override void Execute()
    {
        Debug.Log("[StartCommand::Execute] Starting ...");

        dispatcher.Dispatch(EventId.INIT_CONFIG);
        dispatcher.Dispatch(EventId.INIT_USER);
        dispatcher.Dispatch(EventId.INIT_LANGUAGES);
        dispatcher.Dispatch(EventId.PURCHASE_UNLOCK_PURCHASES);

        backButtonService.onBackButtonPressed += () => { dispatcher.Dispatch(EventId.BACK_BUTTON_PRESSED); };
    }
}
