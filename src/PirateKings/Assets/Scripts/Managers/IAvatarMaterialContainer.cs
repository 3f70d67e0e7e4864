/*
 * Read-only set of Unity materials for avatars and flags, split into regular, Facebook, non-friend
 * Facebook, admin and my-pirate variants. Every member is a getter only, so callers can read
 * materials but cannot replace them through this interface.
 */
using UnityEngine;

namespace PirateKings.Assets.Scripts.Managers
{
	public interface IAvatarMaterialContainer
	{
		Material RegularMaterial { get; }
		Material FacebookMaterial { get; }
		Material MyPirateAvatarIconsMaterial{ get; }
		Material MyPirateAvatarFlagsMaterial { get; }
		Material MyPirateAvatarFlagMaterial { get; }
		Material MyPirateAvatarFaceMaterial { get; }
		Material NonFriendFacebookMaterial { get; }
		Material AdminMaterial { get; }
		Material RegularFlagMaterial { get; }
		Material AdminFlagMaterial { get; }
	}
}
