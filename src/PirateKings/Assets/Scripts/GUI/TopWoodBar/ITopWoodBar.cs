/*
 * Top wood bar panel. Show opens it with a content type, an optional trigger string and optional
 * data. Close returns an IEnumerator, so it runs step by step as a Unity coroutine. Events report
 * button clicks by index, ribbon clicks and view state changes.
 */
using System;
using System.Collections;

namespace PirateKings.Assets.Scripts.GUI.TopWoodBar
{
	public interface ITopWoodBar
	{
		event Action<int> WoodbarButtonClicked;
		event Action RibbonButtonClicked;
		event Action<TopWoodBarViewState> ViewStateChanged;
		TopWoodBarViewState ViewState { get; }
		bool ShoudShowNoFriends { get; }
		bool IsOpen { get; }
		ShopTimer ShopTimer { get; }
		TopWoodBarContentType LastContentType { get; }
		void Show(TopWoodBarContentType contentType, string showTrigger = "", object data = null);
		IEnumerator Close(string closeTrigger = "");
		void SetRibbonState(TopWoodBarRibbonState state);
		void SetAllToggleButtonsOff();
		void SetToggleButton(int buttonIndex, bool isOn);
	}
}
