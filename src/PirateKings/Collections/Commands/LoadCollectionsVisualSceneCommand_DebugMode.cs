/*
 * Loads a scene by build index additively inside a coroutine and wraps its completion in an RSG
 * promise. The command stays retained until that promise settles: success releases it, and a
 * rejection logs the message and fails it.
 */
using System.Collections;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.Services;
using RSG;
using UnityEngine.SceneManagement;

namespace PirateKings.Collections.Commands
{
	public class LoadCollectionsVisualSceneCommand_DebugMode : strange.extensions.command.impl.Command
	{
		#region Dependencies

		[Inject]
		public ICoroutineService CoroutineService { get; set; }

		#endregion

		public override void Execute()
		{
			// Keeps the command alive past Execute so the asynchronous callbacks can release or
			// fail it.
			Retain();

			LoadCollectionsAlbumsScene()
				.Catch(OnFail)
				.Done(OnSuccess);
		}

		private void OnFail(System.Exception exception)
		{
			Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Collections);

			Fail();
		}

		private void OnSuccess()
		{
			Release();
		}

		private IPromise LoadCollectionsAlbumsScene()
		{
			return LoadScene(22);
		}

		private IPromise LoadScene(int sceneBuildIndex)
		{
			var promise = new Promise();

			// The promise is returned before loading finishes and resolves later.
			CoroutineService.StartCoroutine(LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Additive, promise));

			return promise;
		}

		private static IEnumerator LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode, Promise completedPromise)
		{
			var asyncOperation = SceneManager.LoadSceneAsync(sceneBuildIndex, mode);

			// Suspends until Unity reports the load complete.
			yield return asyncOperation;

			completedPromise.Resolve();
		}
	}
}
