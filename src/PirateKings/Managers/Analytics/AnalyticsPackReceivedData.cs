using System.Collections.Generic;
using PirateKings.Collections.Definitions;

namespace PirateKings.Managers.Analytics
{
    /// <summary>
    /// The packs a claimed quest gave, for the packs-received event.
    /// </summary>
    public class AnalyticsPackReceivedData
    {
        public List<PackDefinition> Packs { get; set; }
        public string ClaimedQuestId { get; set; }
    }
}
