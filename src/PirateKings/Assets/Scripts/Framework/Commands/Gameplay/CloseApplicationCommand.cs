/*
 * Strange command whose Execute asks Unity to quit; Application.Quit does nothing inside the
 * editor.
 */
using strange.extensions.command.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Commands.Gameplay
{
    /// <summary>
    /// Quits the game.
    /// </summary>
    public class CloseApplicationCommand : Command
    {
        public override void Execute()
        {
            Application.Quit();
        }
    }
}
