/*
 * Shows a full-screen splash texture on every GUI pass, stores 1 under "OnLaunch" in PlayerPrefs,
 * then after _fDelay seconds loads the scene named "GameScene".
 */
using UnityEngine;
using System.Collections;

public class StartingObject : MonoBehaviour 
{
	#region PublicVariables
	public Texture2D _tSplash;
	public float	 _fDelay;
	#endregion

	#region PrivateFunctions
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(LoadGameScene());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator LoadGameScene()
	{
		PlayerPrefs.SetInt("OnLaunch" ,1 );
		yield return new WaitForSeconds(_fDelay);
		Application.LoadLevel("GameScene");
	}

	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0 , 0 , Screen.width , Screen.height) , _tSplash);
	}
	#endregion
}
