/*
 * Holds what the pack-opening view needs for one opened pack: its cards, its pack texture and its
 * trigger text. OpenPacksCommand passes it to ShowPackOpeningSequence. All three values are set
 * only in the constructor.
 */
using PirateKings.Collections.Data;
using System.Collections.Generic;
using UnityEngine;

namespace PirateKings.Collections.Commands.ShowPackCommands
{
    public class CardPackData
    {
        #region Properties
        public List<CardData> Cards { get; private set; }
        public Texture PackTexture { get; private set; }
        public TriggerTextData TriggerTextData { get; private set; }
        #endregion

        #region Constructor
        public CardPackData(TriggerTextData triggerTextData, List<CardData> cards, Texture packTexture)
        {
            TriggerTextData = triggerTextData;
            Cards = cards;
            PackTexture = packTexture;
        }
        #endregion
    }
}
