// Stand-in for the StrangeIoC framework (not its code): views, mediators and the mediation binder.
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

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

        public MediationBinding To<M>() where M : Mediator
        {
            _map[_view] = typeof(M);
            return this;
        }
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
        public virtual void PreRegister()
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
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

        public MediationBinder(InjectionBinder injector)
        {
            _injector = injector;
        }

        public MediationBinding Bind<V>() where V : View
        {
            return new MediationBinding(_map, typeof(V));
        }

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
