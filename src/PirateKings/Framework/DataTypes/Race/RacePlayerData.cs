using UnityEngine;

namespace PirateKings.Framework.DataTypes.Race
{
    /// <summary>
    /// A player of the race, ranked from 1; the sprites are set once loaded.
    /// </summary>
    public class RacePlayerData
    {
        public string PlayerId { get; set; }
        public string Name { get; set; }
        public int Score { get; set; }
        public int Rank { get; set; }
        public bool IsLocalPlayer { get; set; }
        public string PirateAvatar { get; set; }
        public string ProfilePictureUrl { get; set; }
        public Sprite AvatarInBucketSprite { get; set; }
        public Sprite ProfileSprite { get; set; }
    }
}
