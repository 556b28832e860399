using UnityEngine;

/// <summary>
/// Drifts sideways each frame and wraps to the other limit, keeping its starting height.
/// </summary>
public class Cloud : MonoBehaviour 
{
	#region PublicVariables
	//Moving Left or Moving RightFlag
	public bool 	_bMoveLeft;

	//Off-screen Limiting Values of This Object
	public float 	_fLeftLimit;
	public float 	_fRightLimit;

	//Movement Speed of This Object
	public float 	_fSpeed;
	#endregion

	#region PrivateVariables
	float mfHeight;
	#endregion

	#region PrivateFunctions
	// Use this for initialization
	void Start () 
	{
		mfHeight = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_bMoveLeft)
		{
			// Speed is per frame, not per second, so drift speed depends on frame rate.
			transform.Translate(-Vector3.right * _fSpeed, Space.Self);
		}
		else
		{
			transform.Translate(Vector3.right * _fSpeed, Space.Self);
		}

		if((_bMoveLeft) && (transform.position.x <= _fLeftLimit))
		{
			transform.position = new Vector2(_fRightLimit , mfHeight);
		}
		else if(transform.position.x >= _fRightLimit)
		{
			transform.position = new Vector2(_fLeftLimit , mfHeight);
		}
	}
	#endregion
}
