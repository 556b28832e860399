using UnityEngine;

/// <summary>
/// Every object a level places: it switches between edit and play mode, flips, answers selection
/// in the editor, and pauses and resumes with the game.
/// </summary>
public interface IObject
{
	#region Properties
	PhysicsMaterial2D PhysicsMaterial { get; set; }
	float Drag { get; set; }
	float AngularDrag { get; set; }
	bool IsEditMode { get; set; }
	bool IsKinematic { get; set; }
	#endregion

	#region Methods
	void SwitchToEditMode();
	void SwitchToPlayMode();
	void FlipObject();
	void OnSelect();
	void OnUnSelect();
	void OnPause();
	void OnResume();
	#endregion
}
