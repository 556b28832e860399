using UnityEngine;

/// <summary>
/// Score animation.
/// </summary>
public class ScoreAnimation : MonoBehaviour {

	/// <summary>
	/// The _f vertical distance.
	/// </summary>
	public float _fVerticalDistance;
	/// <summary>
	/// The _f speed.
	/// </summary>
	public float _fSpeed;
	/// <summary>
	/// The _f fade speed.
	/// </summary>
	public float _fFadeSpeed;
	/// <summary>
	/// The _f scale.
	/// </summary>
	public float _fScale;
	/// <summary>
	/// The _f scale speed.
	/// </summary>
	public float _fScaleSpeed;

	/// <summary>
	/// The m f scale.
	/// </summary>
	private float mfScale;
	/// <summary>
	/// The mi score.
	/// </summary>
	private int miScore;

	/// <summary>
	/// The v3 position.
	/// </summary>
	private Vector3 v3Pos;

	/// <summary>
	/// The text mesh.
	/// </summary>
	private TextMesh textMesh;

	/// <summary>
	/// The color.
	/// </summary>
	private Color color;

	/// <summary>
	/// Gets or sets the score.
	/// </summary>
	/// <value>The score.</value>
	public int Score
	{
		get
		{
			return miScore;
		}
		set
		{
			miScore = value;
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		mfScale = 0;
		// The pop-up starts at zero scale, and Update grows it toward _fScale.
		transform.localScale = new Vector3 (0, 0, 1);
		Vector3 v3Local = transform.position;
		// The target position is fixed once, here, at _fVerticalDistance above the spawn point.
		// Score must be set before Start for the right text to show.
		this.v3Pos =new Vector3 (v3Local.x, v3Local.y + _fVerticalDistance, v3Local.z);
		textMesh = gameObject.GetComponent<TextMesh> ();
		textMesh.text = string.Empty + Score;
		color = textMesh.color;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		// Each frame closes a fraction of the gap, for example 0.02 * 5 = 10%, so the scale
		// approaches _fScale without exactly reaching it.
		mfScale = Mathf.Lerp (mfScale, _fScale, Time.deltaTime * _fScaleSpeed);
		transform.localScale = new Vector3 (mfScale, mfScale, 1);
		// Vector2.MoveTowards drops z, so the pop-up moves at z = 0.
		transform.position = Vector2.MoveTowards (transform.position, this.v3Pos, Time.deltaTime * _fSpeed);
		color.a = textMesh.color.a;
		// MoveTowards reaches exactly 0, which the destroy check relies on. With _fFadeSpeed at 0,
		// the object is never destroyed.
		color.a = Mathf.MoveTowards (color.a, 0, Time.deltaTime*_fFadeSpeed);
		textMesh.color = new Color (color.r, color.g, color.b,color.a);
		if (color.a == 0)
			Destroy (gameObject);
	}
}
