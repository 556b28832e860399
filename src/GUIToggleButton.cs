using UnityEngine;

/// <summary>
/// A two-state button named ...On or ...Off. A tap flips it before its screen hears of it: the
/// texture (index 0 on, 1 off) and the name turn to the other state.
/// </summary>
public class GUIToggleButton : GUIItem
{
	#region Variable_Declarations
	public Texture[] _TextureForState;

	private bool mbTouchDisabled;

	public bool TouchDisabled
	{
		get { return mbTouchDisabled; }
		set { mbTouchDisabled = value; }
	}
	#endregion

	#region Touch_Handling
	protected override void Update()
	{
		if (!TouchDisabled)
		{
			base.Update();
		}
	}

	protected override void OnTap()
	{
		if (name.EndsWith("On"))
		{
			name = name.Substring(0, name.Length - 2) + "Off";
			GetComponent<GUITexture>().texture = _TextureForState[1];
		}
		else
		{
			name = name.Substring(0, name.Length - 3) + "On";
			GetComponent<GUITexture>().texture = _TextureForState[0];
		}
	}
	#endregion
}
