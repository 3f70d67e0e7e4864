/*
 * Stores the bombs counter Transform through a setter so it can be read later.
 */
using UnityEngine;

namespace PirateKings.Framework.Services.Positioning
{
    public interface IGameElementsPositionService
    {
        void SetBombsCounterTransform(Transform position);
        Transform BombsCounterTransform { get; }
    }
}
