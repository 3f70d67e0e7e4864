using System.Collections.Generic;
using PirateKings.Collections.Commands.ShowPackCommands;
using RSG;

namespace PirateKings.Collections
{
    /// <summary>
    /// The packs to show, in order, and the promise settled once they have all been shown.
    /// </summary>
    public class ShowPackSignalData
    {
        public ShowPackSignalData(Queue<PackAssets> packAssets)
        {
            PackAssets = packAssets;
            ShowPackFinishedPromise = new Promise();
        }

        public Promise ShowPackFinishedPromise { get; private set; }

        public Queue<PackAssets> PackAssets { get; private set; }
    }
}
