/*
 * Base context that adds two lists to the framework's MVCS start-up. Services in the
 * initialize-on-start list have InitializeOnStart called after the bindings are mapped, and then
 * Initialized is raised. Entries in the disposables list, either instances or bound types, are
 * disposed in reverse order when the context is removed. Subclasses override MapBindings, and the
 * binder properties expose the base's binders.
 */
using System;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Services;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using UnityEngine;

namespace PirateKings.Framework
{
    /// <summary>
    /// Base of the game's contexts. A context made with autoStartup true starts and launches in
    /// its constructor; otherwise whoever creates it calls Start (once) and Launch. Subclasses map
    /// their bindings in MapBindings.
    /// </summary>
    public class BaseMvcsContext : MVCSContext, IStrangeBaseContext
    {
        private readonly List<IInitializedOnStartService> _initializeOnStart = new List<IInitializedOnStartService>();
        private readonly List<object> _disposables = new List<object>();

        /// <summary>
        /// Without a flag, the context waits for its creator to start it.
        /// </summary>
        public BaseMvcsContext(MonoBehaviour view)
            : this(view, false)
        {
        }

        public BaseMvcsContext(MonoBehaviour view, bool autoStartup)
            : base(view, false)
        {
            if (autoStartup)
            {
                Start();
                Launch();
            }
        }

        public event Action Initialized;

        #region Binders

        public ICrossContextInjectionBinder InjectionBinder
        {
            get { return injectionBinder; }
        }

        public ICommandBinder CommandBinder
        {
            get { return commandBinder; }
        }

        public IMediationBinder MediationBinder
        {
            get { return mediationBinder; }
        }

        public IEventDispatcher EventDispatcher
        {
            get { return dispatcher; }
        }

        #endregion

        public T GetInstance<T>()
        {
            return injectionBinder.GetInstance<T>();
        }

        public T GetInstance<T>(object name)
        {
            return injectionBinder.GetInstance<T>(name);
        }

        /// <summary>
        /// The instance bound to T in this context is disposed when the context is removed.
        /// </summary>
        public void AddToDisposablesList<T>()
        {
            // The type is stored instead of an instance; OnRemove resolves it through the binder
            // at that point.
            _disposables.Add(typeof(T));
        }

        public void AddToDisposablesList(object disposable)
        {
            _disposables.Add(disposable);
        }

        /// <summary>
        /// The service is initialized once the bindings are mapped; a null entry is skipped.
        /// </summary>
        public void AddToInitializeOnStartList(IInitializedOnStartService service)
        {
            _initializeOnStart.Add(service);
        }

        public override void OnRemove()
        {
            // The walk runs backwards, so the last entry registered is disposed first.
            for (int i = _disposables.Count - 1; i >= 0; i--)
            {
                Type boundType = _disposables[i] as Type;
                // A type with no binding stays a Type object, which is not IDisposable, so it is
                // skipped.
                object instance = boundType != null && injectionBinder.GetBinding(boundType) != null
                    ? injectionBinder.GetInstance(boundType)
                    : _disposables[i];
                IDisposable disposable = instance as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            // The list is emptied so a second removal disposes nothing twice.
            _disposables.Clear();
            base.OnRemove();
        }

        protected virtual void MapBindings()
        {
        }

        /// <summary>
        /// Routes the framework's lowercase hook to the overridable MapBindings.
        /// </summary>
        protected override void mapBindings()
        {
            MapBindings();
        }

        protected override void postBindings()
        {
            // Services start in the order they were added, after all bindings are mapped and
            // before the base post-binding step.
            foreach (IInitializedOnStartService service in _initializeOnStart)
            {
                if (service != null)
                {
                    service.InitializeOnStart();
                }
            }
            base.postBindings();
            // Initialized is raised last, after the start services and the base step.
            Initialized?.Invoke();
        }
    }
}
