using UnityEngine;

/// <summary>
/// A tappable item of a screen: a touch that begins and ends on its GUITexture selects it, and its
/// screen hears of it.
/// </summary>
public class GUIItem : MonoBehaviour
{
	#region Variable_Declarations
	/// <summary>
	/// The screen this item belongs to, set when the screen starts.
	/// </summary>
	internal GUIItemsManager mItemsManager;

	private bool mbPressed;
	#endregion

	#region Unity_Methods
	protected virtual void Update()
	{
		if (Input.touchCount >= 1 && mItemsManager != null)
		{
			Touch lTouch = Input.GetTouch(0);
			bool lbOnItem = GetComponent<GUITexture>().HitTest(lTouch.position);

			if (lTouch.phase == TouchPhase.Began && lbOnItem)
			{
				mbPressed = true;
				OnPress();
			}
			else if (lTouch.phase == TouchPhase.Ended && mbPressed)
			{
				mbPressed = false;
				OnRelease();

				if (lbOnItem)
				{
					OnTap();
					mItemsManager.OnSelectedEvent(this);
				}
			}
		}
	}
	#endregion

	#region Touch_Handling
	protected virtual void OnPress()
	{
	}

	protected virtual void OnRelease()
	{
	}

	protected virtual void OnTap()
	{
	}
	#endregion
}
