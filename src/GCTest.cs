/*
 * Draws a full-screen column of buttons, each calling one static GameCenterManager method when
 * clicked; Unity's immediate-mode GUI rebuilds the buttons on every OnGUI event, so no state is
 * kept between calls.
 */
using UnityEngine;

public class GCTest : MonoBehaviour {
	
	#region OnGUI
	/// <summary>
	/// Unity can call this several times per frame, and GUILayout.Button returns true only during
	/// the event that carries the click.
	/// </summary>
	public void OnGUI() {
		
		// These Begin calls must be closed by the End calls below in reverse order, or GUILayout's
		// layout fails.
		GUILayout.BeginArea( new Rect( 0, 0, Screen.width, Screen.height ) );
		GUILayout.BeginVertical();
		
		if( GUILayout.Button( "Init" ) ) {
			GameCenterManager.Initialize( false );
		}
		
		if( GUILayout.Button( "Is authenticated?" ) ) {
			Debug.Log( GameCenterManager.IsUserAuthenticated() );
		}
		
		if( GUILayout.Button( "Show achievements UI" ) ) {
			GameCenterManager.ShowAchievementUI();
		}
		
		if( GUILayout.Button( "Show leaderboard UI" ) ) {
			GameCenterManager.ShowLeaderboardUI();
		}

		// Both progress buttons target the same achievement ID, "test01".
		if( GUILayout.Button( "Add 10% progress" ) ) {
			GameCenterManager.AddAchievementProgress( "test01", 10 );
		}
		
		if( GUILayout.Button( "Set 90% progress" ) ) {
			GameCenterManager.ReportAchievementProgress( "test01", 90 );
		}
		
		if( GUILayout.Button( "Reset achievements" ) ) {
			GameCenterManager.ResetAchievements();
		}
		
		if( GUILayout.Button( "Get username" ) ) {
			GameCenterManager.GetUserID();
		}
		
		GUILayout.EndVertical();
		GUILayout.EndArea();
		
	}
	#endregion
		
}
