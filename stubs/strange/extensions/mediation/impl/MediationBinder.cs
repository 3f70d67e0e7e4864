// Stand-in for StrangeIoC's MediationBinder (not the library): on a view's registration injects it, adds and injects its mediators, then OnRegister; OnRemove when the view goes.
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;

namespace strange.extensions.mediation.impl
{
    public class MediationBinder : IMediationBinder
    {
        private readonly Dictionary<Type, MediationBinding> _bindings = new Dictionary<Type, MediationBinding>();
        private readonly Dictionary<View, List<Mediator>> _mediators = new Dictionary<View, List<Mediator>>(ReferenceEqualityComparer.Instance);

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public IMediationBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public IMediationBinding Bind(Type viewType)
        {
            MediationBinding binding;
            if (!_bindings.TryGetValue(viewType, out binding))
            {
                binding = new MediationBinding();
                _bindings[viewType] = binding;
            }
            return binding;
        }

        public void Trigger(MediationEvent evt, IView view)
        {
            View target = (View)view;
            List<Mediator> mediators;
            if (evt == MediationEvent.AWAKE)
            {
                Register(target);
            }
            else if (_mediators.TryGetValue(target, out mediators))
            {
                if (evt == MediationEvent.DESTROYED)
                {
                    _mediators.Remove(target);
                }
                foreach (Mediator mediator in mediators.ToArray())
                {
                    if (evt == MediationEvent.ENABLED)
                    {
                        mediator.OnEnabled();
                    }
                    else if (evt == MediationEvent.DISABLED)
                    {
                        mediator.OnDisabled();
                    }
                    else
                    {
                        mediator.OnRemove();
                    }
                }
            }
        }

        private void Register(View view)
        {
            if (view == null || _mediators.ContainsKey(view))
            {
                return;
            }
            List<Mediator> mediators = new List<Mediator>();
            _mediators[view] = mediators;
            view.Binder = this;
            // Only this one view is injected here; StrangeIoC's binder, on AWAKE, also finds the
            // views among its children and registers them.
            injectionBinder.Inject(view);
            MediationBinding binding;
            if (!_bindings.TryGetValue(view.GetType(), out binding))
            {
                return;
            }
            Dictionary<Type, object> given = new Dictionary<Type, object> { { view.GetType(), view } };
            foreach (Type mediatorType in binding.Mediators)
            {
                Mediator mediator = (Mediator)view.gameObject.AddComponent(mediatorType);
                ((InjectionBinder)injectionBinder).Inject(mediator, given);
                mediators.Add(mediator);
                mediator.OnRegister();
            }
            if (view.IsEnabled)
            {
                foreach (Mediator mediator in mediators)
                {
                    mediator.OnEnabled();
                }
            }
        }
    }
}
