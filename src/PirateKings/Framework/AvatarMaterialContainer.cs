/*
 * Holds materials set in the inspector and returns them through read-only properties, one per
 * field; nothing here creates or changes them. A field left unassigned stays null, and its
 * property then returns null. Material is a reference type, so every caller gets the same
 * instance, and a change made to it by one caller shows wherever else that material is used.
 */
using PirateKings.Assets.Scripts.Managers;
using UnityEngine;

namespace PirateKings.Framework
{
    /// <summary>
    /// The boot scene's shared avatar materials.
    /// </summary>
    public class AvatarMaterialContainer : MonoBehaviour, IAvatarMaterialContainer
    {
        [SerializeField] private Material _regularMaterial = null;
        [SerializeField] private Material _facebookMaterial = null;
        [SerializeField] private Material _myPirateAvatarIconsMaterial = null;
        [SerializeField] private Material _myPirateAvatarFlagsMaterial = null;
        [SerializeField] private Material _myPirateAvatarFlagMaterial = null;
        [SerializeField] private Material _myPirateAvatarFaceMaterial = null;
        [SerializeField] private Material _nonFriendFacebookMaterial = null;
        [SerializeField] private Material _adminMaterial = null;
        [SerializeField] private Material _regularFlagMaterial = null;
        [SerializeField] private Material _adminFlagMaterial = null;

        /// <summary>
        /// Each getter returns its field directly, with no fallback when the field is missing.
        /// </summary>
        public Material RegularMaterial { get { return _regularMaterial; } }
        public Material FacebookMaterial { get { return _facebookMaterial; } }
        public Material MyPirateAvatarIconsMaterial { get { return _myPirateAvatarIconsMaterial; } }
        public Material MyPirateAvatarFlagsMaterial { get { return _myPirateAvatarFlagsMaterial; } }
        public Material MyPirateAvatarFlagMaterial { get { return _myPirateAvatarFlagMaterial; } }
        public Material MyPirateAvatarFaceMaterial { get { return _myPirateAvatarFaceMaterial; } }
        public Material NonFriendFacebookMaterial { get { return _nonFriendFacebookMaterial; } }
        public Material AdminMaterial { get { return _adminMaterial; } }
        public Material RegularFlagMaterial { get { return _regularFlagMaterial; } }
        public Material AdminFlagMaterial { get { return _adminFlagMaterial; } }
    }
}
