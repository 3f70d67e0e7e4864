/*
 * Editor version logs the title and message through JalsaVio at Log level and reports success
 * without sharing anything.
 */
using UnityEngine;
using MideRel.Logs;

namespace MideRel.ShareGame
{
	public class EditorShareGameManager : BaseShareGameManager
	{
		#region Override
		protected override bool ShareGameInternal (string title, string message)
		{
			string log = string.Format("[EditorShareGameManager.ShareMessage()] : {0} {1}", title, message);
			JalsaVio.Log(log, LogLevelType.Log);

			return true;
		}
		#endregion
	}
}
