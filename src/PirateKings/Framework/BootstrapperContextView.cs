/*
 * Scene component that builds the bootstrap context from its serialized references and keeps
 * itself alive across scene loads. It loads the next scene once the context dispatches START.
 * Awake publishes the context to the service locator and subscribes before calling Start and
 * Launch, because Launch dispatches START and a listener added later would miss it.
 */
namespace PirateKings.Framework
{
    using global::MideRel;
    using global::MideRel.FacebookConnector.Utils;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class BootstrapperContextView : strange.extensions.context.impl.ContextView
    {
        [SerializeField]
        private AppsFlyerTrackerCallbacks _appsFlyerCallbacks = null;

        [SerializeField]
        private AvatarMaterialContainer _avatarMaterialContainer = null;

        [SerializeField]
        private JellyFacebookSettings _jellyFacebookSettings = null;

        [SerializeField]
        private Texture2D _defaultFacebookProfile = null;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            var context = new PirateKings.Assets.Scripts.Framework.BootstrapperContext(this, _appsFlyerCallbacks, _avatarMaterialContainer, _jellyFacebookSettings, _defaultFacebookProfile);
            JellyServiceLocator.SetBootstrapperContext(context);
            context.EventDispatcher.AddListener(strange.extensions.context.api.ContextEvent.START, OnContextStart);
            base.context = context;
            context.Start().Launch();
        }

        private void OnContextStart(strange.extensions.dispatcher.eventdispatcher.api.IEvent e)
        {
            LoadPreloaderScene();
        }

        private void LoadPreloaderScene()
        {
            // Loads build index 1 asynchronously; the bootstrap object survives the load because
            // of DontDestroyOnLoad in Awake.
            SceneManager.LoadSceneAsync(1);
        }
    }
}
