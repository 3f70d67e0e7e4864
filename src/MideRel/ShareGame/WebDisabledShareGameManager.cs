/*
 * ShareGameInternal always returns false, so every share attempt is reported as failed.
 */
using UnityEngine;

namespace MideRel.ShareGame
{
	public class WebDisabledShareGameManager : BaseShareGameManager
	{
		#region Override
		protected override bool ShareGameInternal (string title, string text)
		{
			bool isSucceeded = false;

			return isSucceeded;
		}
		#endregion
	}
}
