/*
 * Bundles what a damageable item needs at setup: its item data, health bar view and Bomb Strike
 * camera. The timer is optional and stays null when omitted.
 */
using PirateKings.Framework.Services.Timers;
using PirateKings.Framework.Views.Minigame.Bombstrike;
using UnityEngine;

namespace PirateKings.Framework.DataTypes.MiniGames.BombStrike
{
    public class DamageableItemInitData
    {
        public DamageableItemInitData(ItemData itemData, HealthBarView healthBarView, Camera bombStrikeCamera, ITimerObject timer = null)
        {
            ItemData = itemData;
            HealthBarView = healthBarView;
            BombStrikeCamera = bombStrikeCamera;
            Timer = timer;
        }

        public ItemData ItemData { get; private set; }

        public HealthBarView HealthBarView { get; private set; }

        public Camera BombStrikeCamera { get; private set; }

        public ITimerObject Timer { get; private set; }
    }
}
