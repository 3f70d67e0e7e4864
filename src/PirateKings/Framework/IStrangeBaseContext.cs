/*
 * Extends StrangeIoC's IContext and IBinder with an Initialized event and the context's command,
 * event, mediation and cross-context injection binders. It also adds generic GetInstance lookups,
 * one of which takes a binding name.
 */
namespace PirateKings.Framework
{
    using System;
    using MideRel;
    using strange.extensions.command.api;
    using strange.extensions.context.api;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using strange.extensions.injector.api;
    using strange.extensions.mediation.api;
    using strange.framework.api;

    public interface IStrangeBaseContext
        : IContext, IBinder
    {
        event Action Initialized;

        ICommandBinder CommandBinder { get; }

        IEventDispatcher EventDispatcher { get; }

        IMediationBinder MediationBinder { get; }

        ICrossContextInjectionBinder InjectionBinder { get; }

        T GetInstance<T>();

        T GetInstance<T>(object name);
    }
}
