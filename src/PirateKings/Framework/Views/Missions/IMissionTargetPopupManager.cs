/*
 * Three popups (action, end of target and end of mission), each with a Set text call, a
 * promise-returning Show and a Hide. Button clicks on the two end popups arrive through the
 * events.
 */
using System;
using RSG;

namespace PirateKings.Framework.Views.Missions
{
    public interface IMissionTargetPopupManager
    {
	    event Action EndTargetPopupButtonClicked;
	    event Action EndMissionPopupButtonClicked;

	    void      SetActionPopupText(string storyLine1Text, string storyLine2Text, string actionText);
	    IPromise  ShowActionPopup();
	    void      HideActionPopup();
        
	    void      SetEndTargetPopupText(string headerText, string goalCompleteLine1, string goalCompleteLine2);
	    IPromise  ShowEndTargetPopup();
	    void      HideEndTargetPopup();
        
	    void      SetEndMissionPopupText(string missionGoalAction, string missionGoalCompleteLine1Text, string missiongoalCompleteLine2Text);
	    IPromise  ShowEndMissionPopup();
	    void      HideEndMissionPopup();
    }
}
