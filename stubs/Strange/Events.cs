// Stand-in for the StrangeIoC framework (not its code): the event dispatcher, commands and the command binder.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;

namespace strange.extensions.dispatcher.eventdispatcher.api
{
    public interface IEvent
    {
        object type { get; set; }
        object data { get; set; }
    }

    public interface IEventDispatcher
    {
        void Dispatch(object evt, object data = null);
        void AddListener(object evt, Action<IEvent> callback);
        void AddListener(object evt, Action callback);
        void RemoveListener(object evt, Action<IEvent> callback);
        void RemoveListener(object evt, Action callback);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
    public class DispatchedEvent : IEvent
    {
        public object type { get; set; }
        public object data { get; set; }
    }

    public class EventDispatcher : IEventDispatcher
    {
        private readonly Dictionary<object, List<Delegate>> _listeners = new Dictionary<object, List<Delegate>>();
        private readonly CommandBinder _commands;

        public EventDispatcher(CommandBinder commands)
        {
            _commands = commands;
        }

        // The commands bound to the event run first, then the listeners (a listener removed meanwhile is skipped).
        public void Dispatch(object evt, object data = null)
        {
            var e = new DispatchedEvent { type = evt, data = data };
            _commands?.Run(e);
            if (_listeners.TryGetValue(evt, out var list))
            {
                foreach (var listener in list.ToArray())
                {
                    if (!list.Contains(listener))
                    {
                        continue;
                    }
                    if (listener is Action<IEvent> withEvent)
                    {
                        withEvent(e);
                    }
                    else
                    {
                        ((Action)listener)();
                    }
                }
            }
        }

        public void AddListener(object evt, Action<IEvent> callback) { Add(evt, callback); }
        public void AddListener(object evt, Action callback) { Add(evt, callback); }
        public void RemoveListener(object evt, Action<IEvent> callback) { Remove(evt, callback); }
        public void RemoveListener(object evt, Action callback) { Remove(evt, callback); }

        private void Add(object evt, Delegate callback)
        {
            if (!_listeners.TryGetValue(evt, out var list))
            {
                _listeners[evt] = list = new List<Delegate>();
            }
            if (!list.Contains(callback))
            {
                list.Add(callback);
            }
        }

        private void Remove(object evt, Delegate callback)
        {
            if (_listeners.TryGetValue(evt, out var list))
            {
                list.Remove(callback);
            }
        }
    }
}

namespace strange.extensions.command.api
{
    public interface ICommandBinder
    {
        CommandBinding Bind(object evt);
    }

    public class CommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();
        internal bool once;

        public CommandBinding To<T>() where T : strange.extensions.command.impl.Command
        {
            commands.Add(typeof(T));
            return this;
        }

        public CommandBinding Once()
        {
            once = true;
            return this;
        }
    }
}

namespace strange.extensions.command.impl
{
    public class Command
    {
        [Inject] public IInjectionBinder injectionBinder { get; set; }
        [Inject] public ICommandBinder commandBinder { get; set; }

        public virtual void Execute()
        {
        }
    }

    public class EventCommand : Command
    {
        [Inject] public IEventDispatcher dispatcher { get; set; }
        public IEvent evt { get; set; }
    }

    public class CommandBinder : ICommandBinder
    {
        private readonly Dictionary<object, CommandBinding> _bindings = new Dictionary<object, CommandBinding>();
        private readonly InjectionBinder _injector;

        public CommandBinder(InjectionBinder injector)
        {
            _injector = injector;
        }

        // Binding an event again adds to its binding.
        public CommandBinding Bind(object evt)
        {
            if (!_bindings.TryGetValue(evt, out var binding))
            {
                _bindings[evt] = binding = new CommandBinding();
            }
            return binding;
        }

        // Runs the event's commands in order, each a new injected instance; a Once() binding is dropped first.
        internal void Run(IEvent evt)
        {
            if (!_bindings.TryGetValue(evt.type, out var binding))
            {
                return;
            }
            if (binding.once)
            {
                _bindings.Remove(evt.type);
            }
            foreach (var type in binding.commands.ToArray())
            {
                var command = (Command)Activator.CreateInstance(type);
                if (command is EventCommand eventCommand)
                {
                    eventCommand.evt = evt;
                }
                _injector.Inject(command);
                command.Execute();
            }
        }
    }
}
