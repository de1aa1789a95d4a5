/*
 * Builds the root context. In mapBindings it binds INIT to four setup commands that run in the
 * listed order, then fires INIT at once; the binding works only once.
 */
using UnityEngine;

public class GameContext : strange.extensions.context.impl.MVCSContext
{
    public GameContext(MonoBehaviour view) : base(view)
    {
    }

    public GameContext(MonoBehaviour view, strange.extensions.context.api.ContextStartupFlags flags) : base(view, flags)
    {
    }

    protected override void mapBindings()
    {
        commandBinder.Bind(GameContextEvent.INIT).To<BindServices>().To<BindModels>().To<BindMediators>().To<BindCommands>().Once();

        dispatcher.Dispatch(GameContextEvent.INIT);
    }
}
