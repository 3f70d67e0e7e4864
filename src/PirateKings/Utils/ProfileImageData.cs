/*
 * Holds a profile sprite given at construction, which only the class itself can change.
 */
using UnityEngine;

namespace PirateKings.Utils
{
    public class ProfileImageData
    {
        public ProfileImageData(Sprite profileImage)
        {
            ProfileImage = profileImage;
        }

        public Sprite ProfileImage { get; private set; }
    }
}
