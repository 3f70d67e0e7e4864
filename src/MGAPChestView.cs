/*
 * Reports a mouse-down on this chest's collider by raising ChestClicked with its serialized chest
 * index.
 */
using System;
using MideRel.Extensions;
using UnityEngine;

public class MGAPChestView : MonoBehaviour
{
        [SerializeField]
        private int _chestIndex;

        public event Action<int> ChestClicked;

        private void OnMouseDown()
        {
                ChestClicked.SafeInvoke(_chestIndex);
        }
}
