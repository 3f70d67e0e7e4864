using System;

namespace PirateKings.Collections.Data
{
    /// <summary>
    /// The text shown over packs, saying what won them.
    /// </summary>
    [Serializable]
    public class TriggerTextData
    {
        public string Text;
    }
}
