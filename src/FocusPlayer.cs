/*
 * Runs a zoom-to-player sequence by moving this object and resizing the main camera.
 * FocusPlayerObject picks a target point near the player and sets mbFocusPlayer. Update then zooms
 * in and glides toward that point, and on arrival asks GameManager to play the player's emotion.
 * After 0.8 s, ComeBacktoScene sets mbComeBack, the view returns to its home position and widest
 * zoom, and GameManager shows the pop-up. Both phases read the home position and level bounds
 * captured in Awake and Start.
 */
using UnityEngine;

public class FocusPlayer : MonoBehaviour {

    GameManager mGameManager;
    GameObject moPlayer;

    private bool mbFocusPlayer;
    private bool mbComeBack;

    Vector3 v3Pos;
    Vector2 v2CameraNewPos;

    private float mfOrthographicSize;

    private float mfLeftBoundry;
    private float mfRightBoundry;
    private float mfUpBoundry;
    private float mfDownBoundry;

    private float mfZoomIn;
    private int miZoomOut;
    private float mfCameraHeight;

	private void Awake()
	{
		mfZoomIn = 8.5f;
        miZoomOut = 18;
        mfCameraHeight = 18;

        // Awake runs before Start, so the size that Start reads from Camera.main is 18 when this
        // object carries the main camera.
        camera.transform.position = new Vector3(transform.position.x, mfCameraHeight, transform.position.z);
        camera.orthographicSize = miZoomOut;
	}

	// Use this for initialization
	void Start () 
    {
        mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        mfOrthographicSize = Camera.main.orthographicSize;

        v3Pos = transform.position;

        mfDownBoundry = 0;
        mfUpBoundry = 12 * 3;

        // The horizontal bounds are centred on x = size * 1.3333 and span one view width. With
        // size 18 and aspect 1.5, left is 24 - 27 = -3 and right is 51.
        mfLeftBoundry = mfOrthographicSize * 1.3333f - (mfOrthographicSize * Camera.main.aspect);
        mfRightBoundry = mfOrthographicSize * 1.3333f + (mfOrthographicSize * Camera.main.aspect);
	}
	 
	// Update is called once per frame
	void Update () 
    {
        if (mbFocusPlayer)
        {
            // A per-frame Lerp only approaches 8.5 and never lands on it exactly, which is why the
            // arrival test uses <= 9.
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, mfZoomIn, Time.deltaTime * 6.1f);

            // Panning happens only while the whole current view lies strictly inside the bounds.
            // If an edge touches a bound, the position holds while the zoom keeps shrinking the
            // view back inside.
            if (transform.position.x - (Camera.main.orthographicSize * Camera.main.aspect) > mfLeftBoundry)
            {
                if (transform.position.x + (Camera.main.orthographicSize * Camera.main.aspect) < mfRightBoundry)
                {
                    if (transform.position.y - (Camera.main.orthographicSize) > mfDownBoundry)
                    {
                        if (transform.position.y + (Camera.main.orthographicSize) < mfUpBoundry)
                        {
                            transform.position = Vector3.Lerp(transform.position, new Vector3(v2CameraNewPos.x, v2CameraNewPos.y, v3Pos.z), Time.deltaTime * 3f);
                        }
                    }
                }
            }

            // Arrival requires being within 0.06 units of the target (z ignored) and zoomed to 9
            // or less. Clearing the flag makes this branch fire once.
            if (Vector2.Distance(transform.position, v2CameraNewPos) < 0.06f && Camera.main.orthographicSize <= 9f)
            {
                mbFocusPlayer = false;

                mGameManager.PlayPlayerEmotion();

                Invoke("ComeBacktoScene", 0.8f);
            }
        }

        if (mbComeBack)
        {
            // MoveTowards changes the size by a fixed 6 units per second and lands exactly on 18,
            // which the equality check below relies on.
            Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, miZoomOut, Time.deltaTime * 6f);

            transform.position = Vector3.Lerp(transform.position, v3Pos, Time.deltaTime * 4f);

            if (Camera.main.orthographicSize == miZoomOut)
            {
                // Lerp never reaches home exactly, so a y within 0.1 of the camera height is
                // accepted and the position is snapped.
                if (Mathf.Abs(transform.position.y - mfCameraHeight) <= 0.1f)
                {
                    transform.position = v3Pos;

                    mbComeBack = false;

                    mGameManager.ShowPopUp();
                }
            }  
        }
	}

    public void FocusPlayerObject()
    {
        float fCameraSize = Camera.main.orthographicSize;
        float fScreenAspect = Camera.main.aspect;

        moPlayer = GameObject.Find("Player");
        // The four tests below split the level at x = size * 1.33 and y = size, using the size
        // saved in Start. The quadrants do not overlap, so exactly one of them assigns the target.
        Vector2 v2PlayerPos = moPlayer.transform.position;

        //in front
        if (v2PlayerPos.x <= (mfOrthographicSize * 1.33f) && v2PlayerPos.y <= mfOrthographicSize)
        {
            //on top
            if (v2PlayerPos.y >= 9f)
            {
                // The target x is placed half a current view width left of the split, putting the
                // view's right edge on it. With size 18 and aspect 1.5 that gives 23.94 - 13.5 =
                // 10.44.
                v2CameraNewPos = new Vector2((mfOrthographicSize * 1.33f - ((fCameraSize * fScreenAspect) / 2f)), v2PlayerPos.y);
            }
            else
            {
                // Below y 9, the target y is held at size - current size / 2, which is 9 when both
                // are 18.
                v2CameraNewPos = new Vector2((mfOrthographicSize * 1.33f - ((fCameraSize * fScreenAspect) / 2f)), (mfOrthographicSize - (fCameraSize / 2f)));
            }
        }

        //after
        if (v2PlayerPos.x > (mfOrthographicSize * 1.33f) && v2PlayerPos.y <= mfOrthographicSize)
        {
            //on top
            if (v2PlayerPos.y >= 9f)
            {
                v2CameraNewPos = new Vector2((mfOrthographicSize * 1.33f + ((fCameraSize * fScreenAspect) / 2f)), v2PlayerPos.y);
            }
            else
            {
                v2CameraNewPos = new Vector2((mfOrthographicSize * 1.33f + ((fCameraSize * fScreenAspect) / 2f)), (mfOrthographicSize - (fCameraSize / 2f)));
            }
        }

        //in front
        if (v2PlayerPos.x <= (mfOrthographicSize * 1.33f) && v2PlayerPos.y > mfOrthographicSize)
        {
            // In the upper half the target y follows the player up to 27, and above that it is
            // held at size + current size / 2, which is 27 when both are 18.
            if (v2PlayerPos.y <= 27f)
            {
                v2CameraNewPos = new Vector2((mfOrthographicSize * 1.33f - ((fCameraSize * fScreenAspect) / 2f)), v2PlayerPos.y);
            }
            else
            {
                v2CameraNewPos = new Vector2((mfOrthographicSize * 1.33f - ((fCameraSize * fScreenAspect) / 2f)), (mfOrthographicSize + (fCameraSize / 2f)));
            }
        }

        //after
        if (v2PlayerPos.x > (mfOrthographicSize * 1.33f) && v2PlayerPos.y > mfOrthographicSize)
        {
            if (v2PlayerPos.y <= 27f)
            {
                v2CameraNewPos = new Vector2((mfOrthographicSize * 1.33f + ((fCameraSize * fScreenAspect) / 2f)), v2PlayerPos.y);
            }
            else
            {
                v2CameraNewPos = new Vector2((mfOrthographicSize * 1.33f + ((fCameraSize * fScreenAspect) / 2f)), (mfOrthographicSize + (fCameraSize / 2f)));
            }
        }

        mbFocusPlayer = true;
    }

    public void ComeBacktoScene()
    {
        // Update calls this through Invoke by name, so renaming it breaks that call.
        mbComeBack = true;
    }
}
