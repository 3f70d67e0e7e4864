/*
 * Schedules local notifications from a message, a push id and a time. It also has a settable
 * enable switch and calls to clear and recalculate notifications.
 */
using System;

namespace PirateKings.Assets.Scripts.Managers
{
	public interface IClientSideNotifications
	{
		bool IsEnabled { get; set; }

		void RegisterNotification (string message, string pushId, DateTime when, bool isDisableRecalculation = false);

		void ClearNotifications ();

		void RecalculateLocalNotifications ();
	}
}
