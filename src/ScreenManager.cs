using UnityEngine;
using System.Collections;

/// <summary>
/// Shows one screen at a time as its child: it opens _strStartScreen when it starts, unless
/// LoadScreen came first, and plays a screen's exit animations before it goes.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	#region Variable_Declarations
	public GameObject[] _oArrScreens;
	public string _strStartScreen;

	private GameObject moScreen;
	private bool mbScreenRequested;
	#endregion

	#region Unity_Methods
	void Start()
	{
		if (!mbScreenRequested)
		{
			LoadScreen(_strStartScreen);
		}
	}
	#endregion

	#region Screen_Handling
	/// <summary>
	/// Leaves the open screen, if any, and opens the named one.
	/// </summary>
	public void LoadScreen(string pStrName)
	{
		mbScreenRequested = true;
		StartCoroutine(SwitchScreen(pStrName));
	}

	private IEnumerator SwitchScreen(string pStrName)
	{
		if (moScreen)
		{
			GameObject lOldScreen = moScreen;
			yield return new WaitForSeconds(lOldScreen.GetComponent<GUIItemsManager>().PlayExitAnimations());
			Destroy(lOldScreen);
		}

		foreach (GameObject lPrefab in _oArrScreens)
		{
			if (lPrefab.name == pStrName)
			{
				moScreen = (GameObject)Instantiate(lPrefab, transform.position, Quaternion.identity);
				moScreen.transform.parent = transform;
				moScreen.GetComponent<GUIItemsManager>()._screenManager = this;
			}
		}
	}

	/// <summary>
	/// Plays the open screen's exit, then destroys the manager and its screen.
	/// </summary>
	public void closeScreenManager()
	{
		Destroy(gameObject, moScreen ? moScreen.GetComponent<GUIItemsManager>().PlayExitAnimations() : 0f);
	}
	#endregion
}
