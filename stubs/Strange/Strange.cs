// Stand-in for the StrangeIoC framework (not its code): [Inject], context, injection, events, commands, views and mediators.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// Unlike StrangeIoC's [Inject], this attribute takes no name argument, so a property can only be
/// matched by its type.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class Inject : Attribute
{
}

namespace strange.extensions.context.api
{
    public enum ContextStartupFlags
    {
        AUTOMATIC = 0
    }

    public enum ContextEvent
    {
        START
    }

    public interface IContext
    {
        void AddView(object view);
        void RemoveView(object view);
    }
}

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }

        protected virtual void OnDestroy()
        {
            if (context != null && MVCSContext.firstContext == context)
            {
                MVCSContext.firstContext = null;
            }
        }
    }

    public class MVCSContext : IContext
    {
        public static IContext firstContext;
        private readonly MediationBinder _mediation;

        public IInjectionBinder injectionBinder { get; private set; }
        public ICommandBinder commandBinder { get; private set; }
        public IEventDispatcher dispatcher { get; private set; }
        public IMediationBinder mediationBinder { get { return _mediation; } }

        public MVCSContext(MonoBehaviour view, ContextStartupFlags flags = ContextStartupFlags.AUTOMATIC)
        {
            firstContext = firstContext ?? this;
            if (view is ContextView contextView)
            {
                contextView.context = this;
            }
            var injector = new InjectionBinder();
            var commands = new CommandBinder(injector);
            injectionBinder = injector;
            commandBinder = commands;
            dispatcher = new EventDispatcher(commands);
            _mediation = new MediationBinder(injector);
            injector.Bind<IEventDispatcher>().ToValue(dispatcher);
            injector.Bind<ICommandBinder>().ToValue(commands);
            injector.Bind<IInjectionBinder>().ToValue(injector);
            injector.Bind<IMediationBinder>().ToValue(_mediation);
            mapBindings();
            dispatcher.Dispatch(ContextEvent.START);
        }

        protected virtual void mapBindings() { }

        public void AddView(object view) { _mediation.Register((View)view); }

        public void RemoveView(object view) { _mediation.Unregister((View)view); }
    }
}

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder
    {
        InjectionBinding Bind<T>();
        object GetInstance(Type type);
        T GetInstance<T>();
    }

    public class InjectionBinding
    {
        internal bool singleton;
        internal object value;
        internal readonly Type type;

        internal InjectionBinding(Type type) { this.type = type; }

        public InjectionBinding ToSingleton() { singleton = true; return this; }

        public InjectionBinding ToValue(object value) { this.value = value; return this; }
    }

    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message) { }
    }
}

namespace strange.extensions.injector.impl
{
    public class InjectionBinder : IInjectionBinder
    {
        private readonly Dictionary<Type, InjectionBinding> _bindings = new Dictionary<Type, InjectionBinding>();

        public InjectionBinding Bind<T>() { return _bindings[typeof(T)] = new InjectionBinding(typeof(T)); }

        public T GetInstance<T>() { return (T)GetInstance(typeof(T)); }

        public object GetInstance(Type type)
        {
            if (!_bindings.TryGetValue(type, out var binding))
            {
                throw new InjectionException("InjectionBinder has no binding for type " + type + ": bind it before it is injected or asked for.");
            }
            // Only a singleton or value binding yields an instance here, and a binding with
            // neither gives null. StrangeIoC's default binding type is instead a factory that
            // creates a new instance for each request.
            if (binding.value == null && binding.singleton)
            {
                binding.value = Activator.CreateInstance(binding.type);
                Inject(binding.value);
            }
            return binding.value;
        }

        // Fills every public [Inject] property by its type; a property that the view fits gets the view.
        internal void Inject(object target, object view = null)
        {
            // Only properties are set here; StrangeIoC also runs [PostConstruct] methods once
            // injection is done, and this stub has no such step.
            foreach (var p in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.CanWrite && Attribute.IsDefined(p, typeof(Inject), true))
                {
                    bool isView = view != null && p.PropertyType.IsAssignableFrom(view.GetType());
                    p.SetValue(target, isView ? view : GetInstance(p.PropertyType));
                }
            }
        }
    }
}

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

        public EventDispatcher(CommandBinder commands) { _commands = commands; }

        // The commands bound to the event run first, then the listeners (a listener removed meanwhile is skipped).
        public void Dispatch(object evt, object data = null)
        {
            var e = new DispatchedEvent { type = evt, data = data };
            _commands?.Run(e);
            if (_listeners.TryGetValue(evt, out var list))
            {
                foreach (var listener in list.ToArray())
                {
                    if (list.Contains(listener))
                    {
                        (listener as Action<IEvent>)?.Invoke(e);
                        (listener as Action)?.Invoke();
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

        public CommandBinding To<T>() where T : Command { commands.Add(typeof(T)); return this; }

        public CommandBinding Once() { once = true; return this; }
    }
}

namespace strange.extensions.command.impl
{
    /// <summary>
    /// Unlike StrangeIoC's Command, this class has no Retain, Release, Fail or Cancel, so a command
    /// can't stay open past Execute.
    /// </summary>
    public class Command
    {
        [Inject] public IInjectionBinder injectionBinder { get; set; }
        [Inject] public ICommandBinder commandBinder { get; set; }

        public virtual void Execute() { }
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

        public CommandBinder(InjectionBinder injector) { _injector = injector; }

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

namespace strange.extensions.mediation.api
{
    public interface IMediationBinder
    {
        MediationBinding Bind<V>() where V : View;
    }

    public class MediationBinding
    {
        private readonly Dictionary<Type, Type> _map;
        private readonly Type _view;

        internal MediationBinding(Dictionary<Type, Type> map, Type view)
        {
            _map = map;
            _view = view;
        }

        public MediationBinding To<M>() where M : Mediator { _map[_view] = typeof(M); return this; }
    }
}

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        private IContext _context;

        // Registers with the context of the nearest ContextView up the parents, else with the first context.
        protected virtual void Awake()
        {
            for (var t = transform; t != null && _context == null; t = t.parent)
            {
                var contextView = t.GetComponent<ContextView>();
                _context = contextView != null ? contextView.context : null;
            }
            _context = _context ?? MVCSContext.firstContext;
            _context?.AddView(this);
        }

        protected virtual void OnDestroy()
        {
            _context?.RemoveView(this);
            _context = null;
        }
    }

    public class Mediator : MonoBehaviour
    {
        public virtual void PreRegister() { }

        public virtual void OnRegister() { }

        public virtual void OnRemove() { }
    }

    public class EventMediator : Mediator
    {
        [Inject] public IEventDispatcher dispatcher { get; set; }
    }

    public class MediationBinder : IMediationBinder
    {
        private readonly Dictionary<Type, Type> _map = new Dictionary<Type, Type>();
        private readonly Dictionary<View, Mediator> _mediators = new Dictionary<View, Mediator>();
        private readonly InjectionBinder _injector;

        public MediationBinder(InjectionBinder injector) { _injector = injector; }

        public MediationBinding Bind<V>() where V : View { return new MediationBinding(_map, typeof(V)); }

        // Adds the view's mediator to its GameObject, injects it (the view in each property it fits) and registers it.
        internal void Register(View view)
        {
            if (_mediators.ContainsKey(view) || !_map.TryGetValue(view.GetType(), out var type))
            {
                return;
            }
            var mediator = (Mediator)view.gameObject.AddComponent(type);
            _mediators[view] = mediator;
            _injector.Inject(mediator, view);
            mediator.PreRegister();
            mediator.OnRegister();
        }

        internal void Unregister(View view)
        {
            if (_mediators.Remove(view, out var mediator))
            {
                mediator.OnRemove();
            }
        }
    }
}
