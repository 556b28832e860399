using UnityEngine;

///<summary>
///Indicator is for a user to get feedback as to when he is dragging a gameobject
///</summary>
public class Indicator : MonoBehaviour, IObject
{
	/// <summary>
	/// The m p material.
	/// </summary>
	private PhysicsMaterial2D mpMaterial;

	/// <summary>
	/// The m f drag.
	/// </summary>
	private float mfDrag;

	/// <summary>
	/// The m f angular drag.
	/// </summary>
	private float mfAngularDrag;

	/// <summary>
	/// The m b is edit mode.
	/// </summary>
	private bool mbIsEditMode;

	/// <summary>
	/// The m b is kinematic.
	/// </summary>
	private bool mbIsKinematic;

	/// <summary>
	/// Gets or sets the physics material.
	/// </summary>
	/// <value>The physics material.</value>
	public PhysicsMaterial2D PhysicsMaterial {
		// These properties only store values; no code in this class applies the material, drag or
		// kinematic flag to any physics component.
		get {
			return mpMaterial;
		}
		set {
			mpMaterial = value;
		}
	}

	/// <summary>
	/// Gets or sets the drag.
	/// </summary>
	/// <value>The drag.</value>
	public float Drag {
		get {
			return mfDrag;
		}
		set {
			mfDrag = value;
		}
	}

	/// <summary>
	/// Gets or sets the angular drag.
	/// </summary>
	/// <value>The angular drag.</value>
	public float AngularDrag {
		get {
			return mfAngularDrag;
		}
		set {
			mfAngularDrag = value;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="Indicator"/> is edit mode.
	/// </summary>
	/// <value><c>true</c> if is edit mode; otherwise, <c>false</c>.</value>
	public bool IsEditMode {
		// The edit-mode flag is only stored here. SwitchToEditMode and SwitchToPlayMode have empty
		// bodies, so neither reads or changes it.
		get {
			return mbIsEditMode;
		}
		set {
			mbIsEditMode = value;
		}
	}


	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="Indicator"/> is kinematic.
	/// </summary>
	/// <value><c>true</c> if is kinematic; otherwise, <c>false</c>.</value>
	public bool IsKinematic {
		// The IObject select, flip and pause callbacks in this class are all empty, so calling
		// them leaves this indicator unchanged.
		get {
			return mbIsKinematic;
		}
		set {
			mbIsKinematic = value;
		}
	}

	/// <summary>
	/// Switchs to edit mode.
	/// </summary>
	public void SwitchToEditMode ()
	{
	}

	/// <summary>
	/// Switchs to play mode.
	/// </summary>
	public void SwitchToPlayMode ()
	{
	}

	/// <summary>
	/// Flips the object.
	/// </summary>
	public void FlipObject ()
	{	
	}

	/// <summary>
	/// Raises the select event.
	/// </summary>
	public void OnSelect ()
	{
	}

	/// <summary>
	/// Raises the un select event.
	/// </summary>
	public void OnUnSelect ()
	{	
	}

	/// <summary>
	/// Raises the pause event.
	/// </summary>
	public void OnPause ()
	{
	}

	/// <summary>
	/// Raises the resume event.
	/// </summary>
	public void OnResume ()
	{
	}
}
