using UnityEngine;

/// <summary>
/// A button that shows _texSelectedState while it is pressed and its normal texture again on
/// release.
/// </summary>
public class GUIItemButton : GUIItem
{
	#region Variable_Declarations
	public Texture _texSelectedState;

	private Texture mtNormalState;
	#endregion

	#region Touch_Handling
	protected override void OnPress()
	{
		GUITexture lGUITexture = GetComponent<GUITexture>();
		mtNormalState = lGUITexture.texture;
		lGUITexture.texture = _texSelectedState;
	}

	protected override void OnRelease()
	{
		GetComponent<GUITexture>().texture = mtNormalState;
	}
	#endregion
}
