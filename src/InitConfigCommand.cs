/*
 * Loads the config files and builds the hidden-object, mission and purchase sections of the shared
 * Configuration from them.
 */
using System;
using UnityEngine;

public class InitConfigCommand : strange.extensions.command.impl.EventCommand
{
    [Inject]
    public ConfigService configService { get; set; }

    [Inject]
    public Configuration configuration { get; set; }

    public override void Execute()
    {
        Debug.Log("[InitConfigCommand] Init Config");
        try
        {
            configService.LoadConfigFiles();

            configuration.hiddenObject = Configuration.HiddenObject.FromConfigService(configService);
            configuration.mission = Configuration.Mission.FromConfigService(configService);
            configuration.purchases = Configuration.Purchase.FromConfigService(configService);
        }
        catch (Exception exception)
        {
            // Any failure is only logged, so sections assigned before the exception keep their new
            // values and later ones stay as they were.
            Debug.LogErrorFormat("[InitConfigCommand] Failed to load and initialize configuration, ex={0}", exception);
        }
    }
}
