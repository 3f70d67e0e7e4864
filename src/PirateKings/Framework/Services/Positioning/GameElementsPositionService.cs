/*
 * Stores the bombs counter Transform once it is registered, so other code can look it up later.
 */
using UnityEngine;

namespace PirateKings.Framework.Services.Positioning
{
    public class GameElementsPositionService : IGameElementsPositionService
    {
        public GameElementsPositionService()
        {
        }
        
        public void SetBombsCounterTransform(Transform transform)
        {
            BombsCounterTransform = transform;
        }

        /// <summary>
        /// Stays null until SetBombsCounterTransform is called, and each call replaces the stored
        /// value.
        /// </summary>
        public Transform BombsCounterTransform { get; private set; }
    }
}
