/*
 * Routes taps on the character-select screen, by GUI item name, to handlers that only log a
 * message; Start runs the inherited Init.
 */
using UnityEngine;

public class CharacterSceneHandler : GUIItemsManager 
{
	void Start () 
	{
		Init();
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		// Taps are ignored unless the inherited manager state is Settled, and names other than the
		// four listed are ignored too.
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if (item.name == "Char1Button")
			{
				OnChar1ButtonClicked();
			}
			else if (item.name == "Char2Button")
			{
				OnChar2ButtonClicked();
			}
			else if (item.name == "Char3Button")
			{
				OnChar3ButtonClicked();
			}
			else if (item.name == "BackButton")
			{
				OnBackButtonClicked();
			}
		}
	}
	
	void OnBackButtonClicked()
	{
		Debug.Log("Back clicked...");
	}
	
	void OnChar1ButtonClicked()
	{
		Debug.Log("Char 1 clicked...");
	}
	
	void OnChar2ButtonClicked()
	{
		Debug.Log("Char 2 clicked...");
	}
	
	void OnChar3ButtonClicked()
	{
		Debug.Log("Char 3 clicked...");
	}
}
