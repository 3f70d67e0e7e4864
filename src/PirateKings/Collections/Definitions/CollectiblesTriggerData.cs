using System;
using System.Collections.Generic;
using PirateKings.Collections.Data;

namespace PirateKings.Collections.Definitions
{
    /// <summary>
    /// The packs a server action (a spin, a quest, a gift) won, with the text shown over them.
    /// </summary>
    [Serializable]
    public class CollectiblesTriggerData
    {
        public List<PackDefinition> Packs;
        public TriggerTextData TextData;

        public bool IsValid()
        {
            return Packs != null && Packs.Count > 0;
        }
    }
}
