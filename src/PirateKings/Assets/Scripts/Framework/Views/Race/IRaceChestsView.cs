/*
 * Shows a milestone chest or a grand-prize chest holding race rewards, starting from a given
 * position, each behind a promise.
 */
using PirateKings.Framework.DataTypes.Race;
using RSG;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Race
{
	public interface IRaceChestsView
	{
		IPromise ShowMilestoneChest(RaceValuableGift[] rewards, Vector3 originPosition);
		IPromise ShowGrandPrizeChest(RaceValuableGift[] rewards, Vector3 originPosition);
	}
}
