// Stand-in for StrangeIoC's MVCSContext (not the library): a context with injection, signal command, mediation binders and an event dispatcher.
using System.Collections.Generic;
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

namespace strange.extensions.context.impl
{
    public class MVCSContext : Context
    {
        private readonly List<View> _waitingViews = new List<View>();

        public MVCSContext(MonoBehaviour view, bool autoStartup)
        {
            contextView = view;
            injectionBinder = new CrossContextInjectionBinder();
            MVCSContext root = firstContext as MVCSContext;
            injectionBinder.CrossContextBinder = root == null || root == this ? new InjectionBinder() : root.injectionBinder.CrossContextBinder;
            dispatcher = new EventDispatcher();
            if (autoStartup)
            {
                Start();
                Launch();
            }
        }

        public MonoBehaviour contextView { get; private set; }

        public ICrossContextInjectionBinder injectionBinder { get; private set; }

        public ICommandBinder commandBinder { get; private set; }

        public IMediationBinder mediationBinder { get; private set; }

        public IEventDispatcher dispatcher { get; private set; }

        public override void Launch()
        {
            dispatcher.Dispatch(ContextEvent.START);
        }

        public override void AddView(object view)
        {
            if (mediationBinder == null)
            {
                _waitingViews.Add((View)view);
                return;
            }
            mediationBinder.Trigger(MediationEvent.AWAKE, (View)view);
        }

        public override void OnRemove()
        {
            commandBinder?.UnbindAll();
            base.OnRemove();
        }

        protected override void addCoreComponents()
        {
            injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
            injectionBinder.Bind<ICrossContextInjectionBinder>().ToValue(injectionBinder);
            injectionBinder.Bind<IEventDispatcher>().ToValue(dispatcher);
            // The real MVCSContext binds ICommandBinder to EventCommandBinder, so signal commands
            // there need a rebinding to SignalCommandBinder; this stub binds SignalCommandBinder
            // from the start.
            injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
            injectionBinder.Bind<IMediationBinder>().To<MediationBinder>().ToSingleton();
        }

        protected override void instantiateCoreComponents()
        {
            commandBinder = injectionBinder.GetInstance<ICommandBinder>();
            mediationBinder = injectionBinder.GetInstance<IMediationBinder>();
        }

        protected override void postBindings()
        {
            foreach (View view in _waitingViews.ToArray())
            {
                if (view != null)
                {
                    mediationBinder.Trigger(MediationEvent.AWAKE, view);
                }
            }
            _waitingViews.Clear();
        }
    }
}
