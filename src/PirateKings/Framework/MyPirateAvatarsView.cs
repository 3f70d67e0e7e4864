using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Framework
{
    /// <summary>
    /// The player's avatars page, with the sequence that reveals a newly received avatar.
    /// </summary>
    public class MyPirateAvatarsView : View
    {
        [SerializeField] private AvatarReceiveSequenceManager _avatarReceiveSequenceManager;

        public AvatarReceiveSequenceManager AvatarReceiveSequenceManager
        {
            get { return _avatarReceiveSequenceManager; }
        }
    }
}
