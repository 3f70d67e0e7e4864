/*
 * Carries a card id with a thumbnail position as one immutable value, set only through the
 * constructor.
 */
using UnityEngine;

namespace PirateKings.Collections.Data
{
    public class SetupCardSignalData
    {
        public string CardId { get; private set; }
        public Vector3 CardThumbnailPosition { get; private set; }


        public SetupCardSignalData(string cardId, Vector3 cardThumbnailPosition)
        {
            CardId = cardId;
            CardThumbnailPosition = cardThumbnailPosition;
        }
    }
}
