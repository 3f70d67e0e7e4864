using PirateKings.Framework.DataTypes.Tournaments;
using UnityEngine;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Assets.Scripts.Framework.Helpers
{
	/// <summary>
	/// Utility class for tournament objects
	/// </summary>
    public static class TournamentsHelper
    {
		#region Public methods

		/// <summary>
		/// Returns data of earning points for tournaments by action type
		/// </summary>
		/// <param name="response"> Server response to check </param>
		/// <param name="action"> Action type ot check </param>
		/// <param name="points"> Earned points </param>
		/// <returns> * True - if such action has been found with some points, False - if no points was earned by the action </returns>
	    public static bool TryGetTournamentPointsEarnedByActionType(BaseServerResponse response, TournamentActionName action, out int points)
	    {
		    // -1 marks "no points found"; callers should check the return value rather than the
		    // value of points.
		    points = -1;
		    bool isFound = false;
		    if (response.PlayerState == null || response.PlayerState.TournamentsData == null ||
		        response.PlayerState.TournamentsData.Length <= 0)
		    {
			    return isFound;
		    }
		    // Only the first entry with a matching action is used; later duplicates are ignored.
		    foreach (var data in response.PlayerState.TournamentsData)
		    {
			    var earnedPoints = data.EarnedPoints;
			    var tournamentAction = data.DetailedAction;
			    if (tournamentAction == action)
			    {
				    points = earnedPoints;
				    isFound = true;
				    break;
			    }
		    }
		    return isFound;
	    }

	    /// <summary>
	    /// Tries to get tournament points by action - trying the actions list as a priority
	    /// </summary>
	    public static bool TryGetTournamentPointsEarnedByAnyActionType(BaseServerResponse response, TournamentActionName[] actions, out int points)
	    {
		    points = -1;
		    if (actions == null || actions.Length == 0)
		    {
			    return false;
		    }
		    
		    // Order matters: the earliest action in the array that has an entry wins, even if
		    // later actions also have entries.
		    for (int i = 0; i < actions.Length; i++)
		    {
			    var action = actions[i];
			    // Each failed attempt resets points to -1, so points only ever holds a value found
			    // by a successful lookup.
			    var isSucceeded = TryGetTournamentPointsEarnedByActionType(response, action, out points);
			    if (isSucceeded)
			    {
				    return true;
			    }
		    }
		    return false;
	    }
	    

        #endregion
    }
}
