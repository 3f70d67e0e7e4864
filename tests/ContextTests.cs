/*
 * Checks the MVCS context wiring: a singleton registered as cross-context in the first context
 * resolves to the same instance from a later context, and calling Start again on a launched
 * context does not map its bindings a second time. It also checks that SafeBind replaces an
 * earlier binding. The constructor resets the engine and the static first-context slot, so each
 * test's root context becomes the first one.
 */
using PirateKings.Framework;
using PirateKings.Framework.Services.Positioning;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class ContextTests
    {
        private class RootContext : BaseMvcsContext
        {
            public RootContext(MonoBehaviour view) : base(view, false)
            {
            }

            /// <summary>
            /// Counts MapBindings calls, so the test can show that a repeated Start maps nothing
            /// again.
            /// </summary>
            public int MapCount;

            protected override void MapBindings()
            {
                MapCount++;
                injectionBinder.RegisterCrossContextSingleton<IGameElementsPositionService, GameElementsPositionService>();
            }
        }

        private class RootContextView : ContextView
        {
            public RootContext Root;

            /// <summary>
            /// AddComponent runs Awake at once, so Root is already built and launched when the test
            /// reads it.
            /// </summary>
            private void Awake()
            {
                Root = new RootContext(this);
                context = Root;
                Root.Start().Launch();
            }
        }

        public ContextTests()
        {
            Engine.Reset();
            Context.firstContext = null;
        }

        [Fact]
        public void CrossContextSingletonResolvesFromASecondContextAndStartRunsOnce()
        {
            var root = new GameObject("root").AddComponent<RootContextView>().Root;
            var second = new BaseMvcsContext(new GameObject("second").AddComponent<ContextView>(), true);

            var fromRoot = root.GetInstance<IGameElementsPositionService>();
            Assert.Same(fromRoot, second.GetInstance<IGameElementsPositionService>());

            root.Start();
            Assert.Equal(1, root.MapCount);
        }

        [Fact]
        public void SafeBindReplacesAnEarlierBinding()
        {
            var context = new BaseMvcsContext(new GameObject().AddComponent<ContextView>(), true);
            var first = new GameElementsPositionService();
            context.InjectionBinder.Bind<IGameElementsPositionService>().ToValue(first);

            context.InjectionBinder.SafeBind<IGameElementsPositionService, GameElementsPositionService>();

            Assert.NotSame(first, context.GetInstance<IGameElementsPositionService>());
        }
    }
}
