// Stand-in for the StrangeIoC framework (not its code): the [Inject] attribute, the context and the injection binder.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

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

        protected virtual void mapBindings()
        {
        }

        public void AddView(object view)
        {
            _mediation.Register((View)view);
        }

        public void RemoveView(object view)
        {
            _mediation.Unregister((View)view);
        }
    }
}

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder
    {
        InjectionBinding Bind<T>();
        object GetInstance(Type type);
        T GetInstance<T>();
        void Inject(object target);
    }

    public class InjectionBinding
    {
        internal bool singleton;
        internal object value;
        internal readonly Type type;

        internal InjectionBinding(Type type)
        {
            this.type = type;
        }

        public InjectionBinding ToSingleton()
        {
            singleton = true;
            return this;
        }

        public InjectionBinding ToValue(object value)
        {
            this.value = value;
            return this;
        }
    }

    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message)
        {
        }
    }
}

namespace strange.extensions.injector.impl
{
    public class InjectionBinder : IInjectionBinder
    {
        private readonly Dictionary<Type, InjectionBinding> _bindings = new Dictionary<Type, InjectionBinding>();

        public InjectionBinding Bind<T>()
        {
            return _bindings[typeof(T)] = new InjectionBinding(typeof(T));
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T));
        }

        public object GetInstance(Type type)
        {
            if (!_bindings.TryGetValue(type, out var binding))
            {
                throw new InjectionException("InjectionBinder has no binding for type " + type + ": bind it before it is injected or asked for.");
            }
            if (binding.value == null && binding.singleton)
            {
                binding.value = Activator.CreateInstance(binding.type);
                Inject(binding.value);
            }
            return binding.value;
        }

        public void Inject(object target)
        {
            Inject(target, null);
        }

        // Fills every public [Inject] property by its type; a property that the view fits gets the view.
        internal void Inject(object target, object view)
        {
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
