/*
 * Binds the pirate quests manager as a singleton and adds it to the disposables list. It also maps
 * quest item views to their mediator, then resolves the manager and initializes it right away.
 */
using PirateKings.Assets.Scripts.Framework.Mediators;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Framework;
using PirateKings.Framework.Mediators;
using strange.extensions.injector.api;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Contexts.BinderHelpers
{
    public static class PirateQuestsBindingHelper
    {
        public static void BindPirateQuestsFeature(BaseMvcsContext context)
        {
            context.InjectionBinder.Bind<IPirateQuestsManager>().To<PirateQuestsManager>().ToSingleton();
            context.AddToDisposablesList<IPirateQuestsManager>();
            context.MediationBinder.Bind<QuestItemView>().To<QuestItemMediator>();

            // This call creates the singleton, so later injections receive this same, already
            // initialized instance.
            var questsManager = context.GetInstance<IPirateQuestsManager>();
            questsManager.Initialize();
        }
    }
}
