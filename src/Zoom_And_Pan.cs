/*
 * Pans and pinch-zooms the main camera within a level of GameManager.HorizontalSize by
 * VerticalSize, and widens the view to fit a projectile's path. With one finger, the view is
 * dragged so that the world point first touched stays under the finger. With two fingers, the size
 * steps by 0.3 between a quarter and half the level height, drifting with the pinch midpoint.
 * AfterSettheCamera maps a screen point to world space and refreshes both the drag anchor and the
 * zoom bounds that the pinch clamp reads. Start must run first, because it sets the screen centre
 * and the zoom limits.
 */
using UnityEngine;

public class Zoom_And_Pan : MonoBehaviour {

    GameManager mGameManager;

    /// <summary>
    /// _bZoom is set on every frame that does not have exactly one finger, and cleared by the next
    /// one-finger move after it re-anchors.
    /// </summary>
    private bool _bZoom;
    private bool _boutSide;
    private bool _bUpdate = true;
    private bool _bInit = true;
    
    /// <summary>
    /// This is the finger spacing in pixels from the previous pinch frame; each move compares
    /// against it and then replaces it.
    /// </summary>
    private float _fdistanceRatio;
    private float _fMaxZoom;
    private float _fMinZoom;
    /// <summary>
    /// These are the upper clamps for the camera centre during a pinch, recomputed by
    /// AfterSettheCamera.
    /// </summary>
    private float _XBoundaryPositive;
    private float _YBoundaryPositive;

    private float Xaxis;
    private float Yaxis;
    private float PosX;
    private float PosY;

    private float mfOrthographicSize;
	public float _fAutomaticZoomSpeed;
	
	int count;
	int fingerCount;
	Vector3 Cameraposition;
	/// <summary>
	/// Camerapositionratio is the world point under the anchoring touch.
	/// </summary>
	Vector3 Camerapositionratio;
	/// <summary>
	/// RatioPos is the world offset from the camera centre to the pinch midpoint.
	/// </summary>
	Vector3 RatioPos;
	Vector3 Camprepos;

    Vector3 v3PosCamera;
    Vector3 v3PosCameraNew;

    bool mbZoomClicked;

    private void Start() 
    {
        mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        Camera.main.orthographicSize = 18f;
        // The view starts centred horizontally with its bottom edge at y 0, since its y equals the
        // size of 18.
        transform.position = new Vector3(mGameManager.HorizontalSize / 2f, Camera.main.orthographicSize, Camera.main.transform.position.z);

        // For example, a VerticalSize of 36 gives a zoom range of 9 to 18.
        _fMinZoom = mGameManager.VerticalSize / 4f;
        _fMaxZoom = mGameManager.VerticalSize / 2f;

        Application.targetFrameRate = 60;
        _bUpdate = true;
        _bZoom = false;
        _boutSide = false;
        _bInit = true; 

        Xaxis = Screen.width / 2f;
        Yaxis = Screen.height / 2f;
    }

    private void Update() 
    {
        
    }

    private void UpdatePositionAndSize(Vector3 pos, float size)
    {
        mfOrthographicSize = size;
        
        v3PosCamera = new Vector3(pos.x, pos.y, pos.z);
    }

    public void SetUpdate(bool _bool) {
        _bUpdate = _bool;
    }

    private void AfterSettheCamera(Vector3 position)
    {
        // The bounds tighten as the size grows past 12. At size 18 the extra is 6, so x is capped
        // at H - 7.95 and y at V - 6.
        float fExtraSize = Camera.main.orthographicSize - 12f;
        _XBoundaryPositive =  mGameManager.HorizontalSize - (fExtraSize * 1.325f);
        _YBoundaryPositive = mGameManager.VerticalSize - fExtraSize;

        // The pixel offset from screen centre is scaled to world units with a horizontal
        // half-extent of 16/12 of the size, which is a 4:3 mapping whatever Camera.aspect is. On a
        // 1024x768 screen at size 12, a touch at (1024, 384) gives PosX 16 and PosY 0.
        PosX = (position.x - Xaxis) * (16f * Camera.main.orthographicSize / 12f) / Xaxis;
        PosY = (position.y - Yaxis) * Camera.main.orthographicSize / Yaxis;

        Camerapositionratio = new Vector3(Camera.main.transform.position.x + PosX, Camera.main.transform.position.y + PosY, Camera.main.transform.position.z);
    }


    private void TouchLocations() 
    {
        // Only touches still down are counted; Ended and Canceled touches are ignored.
        fingerCount = 0;

        foreach (Touch touch in Input.touches) 
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) 
            {
                fingerCount++;
            }
        }

        // A hotControl of 0 means no IMGUI control holds the input, so touches on GUI controls do
        // not pan or zoom.
        if (fingerCount == 1 && GUIUtility.hotControl == 0) 
        {
            foreach (Touch touch in Input.touches) 
            {

                if (touch.phase == TouchPhase.Began) 
                {
                    AfterSettheCamera(touch.position);
                }
                else if (touch.phase == TouchPhase.Moved) 
                {
                    if (_bZoom) 
                    {
                        // After a pinch or any other touch state, the old anchor is stale, so it
                        // is reset from this touch before the view moves.
                        _bZoom = false;
                        AfterSettheCamera(touch.position);
                    }

                    PosX = (touch.position.x - Xaxis) * (16f * Camera.main.orthographicSize / 12f) / Xaxis;
                    PosY = (touch.position.y - Yaxis) * Camera.main.orthographicSize / Yaxis;
                    // This puts the anchor back under the finger: the new centre is the anchor
                    // minus the touch's offset. A drag of 16 world units to the right moves the
                    // camera 16 units left.
                    Cameraposition = new Vector3( Camerapositionratio. x - PosX,  Camerapositionratio.y - PosY, Camera.main.transform.position.z);
                    Vector3 tempcamerapos = Cameraposition;
                    // The clamp keeps the centre x in [size*aspect, H - size*aspect] and y in
                    // [size, V - size]. Because the lower tests run second, they win whenever the
                    // level is narrower than the view.
                    if (Cameraposition.x >= mGameManager.HorizontalSize - (Camera.main.orthographicSize * Camera.main.aspect)) {
                        tempcamerapos.x = mGameManager.HorizontalSize - (Camera.main.orthographicSize * Camera.main.aspect);
                    }
                    if (Cameraposition.x <= Camera.main.orthographicSize * Camera.main.aspect) {
                        tempcamerapos.x = Camera.main.orthographicSize * Camera.main.aspect;
                    }
                    if (Cameraposition.y >= mGameManager.VerticalSize - Camera.main.orthographicSize) {
                        tempcamerapos.y = mGameManager.VerticalSize - Camera.main.orthographicSize;
                    }
                    if (Cameraposition.y <= Camera.main.orthographicSize) {
                        tempcamerapos.y = Camera.main.orthographicSize;
                    }

                    if (tempcamerapos.x != Camera.main.transform.position.x || tempcamerapos.y != Camera.main.transform.position.y)
                        Camera.main.transform.position = tempcamerapos;
                    
                    // This object's position is tested against the same bounds, and every test
                    // reads the position saved here before any of them ran.
                    Vector3 tempplayerpos = transform.position;
                    if (tempplayerpos.x < Camera.main.orthographicSize * Camera.main.aspect) {
                        transform.position = new Vector3(Camera.main.orthographicSize * Camera.main.aspect, tempplayerpos.y, transform.position.z);
                    }
                    if (tempplayerpos.y < Camera.main.orthographicSize) {
                        transform.position = new Vector3(tempplayerpos.x, Camera.main.orthographicSize, transform.position.z);
                    }
                    if (tempplayerpos.x > mGameManager.HorizontalSize - (Camera.main.orthographicSize * Camera.main.aspect)) {
                        transform.position = new Vector3(mGameManager.HorizontalSize - (Camera.main.orthographicSize * Camera.main.aspect), tempplayerpos.y, transform.position.z);
                    }
                    if (tempplayerpos.y > mGameManager.VerticalSize - Camera.main.orthographicSize) {
                        transform.position = new Vector3(tempplayerpos.x,  mGameManager.VerticalSize - Camera.main.orthographicSize, transform.position.z);
                    }
                    // Re-anchoring from the moved camera yields the same world point unless the
                    // camera was clamped.
                    AfterSettheCamera(touch.position);

                    UpdatePositionAndSize(transform.position, Camera.main.orthographicSize);
                }
            }
        }
        else if (fingerCount == 2 && GUIUtility.hotControl == 0) 
        {
            _bZoom = true;

            foreach (Touch touch in Input.touches) 
            {
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);

                // A finger landing starts a pinch by recording the midpoint offset, the starting
                // spacing and a fresh anchor.
                if(touchZero.phase == TouchPhase.Began || touchOne.phase == TouchPhase.Began)
                {
                    SetRatio ();
                    _fdistanceRatio = Vector3.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position); 
                    AfterSettheCamera(touchZero.position);                
                }
                if(touchZero.phase == TouchPhase.Moved ||  touchOne.phase == TouchPhase.Moved)
                {
                    // Steps run only while the size is inside [min, max], so a step can overshoot
                    // by up to 0.3 and the else branch snaps it back on the next move. With a
                    // maximum of 18, a size of 17.9 becomes 18.2 and then 18.
                    if (Camera.main.orthographicSize >= _fMinZoom && Camera.main.orthographicSize <= _fMaxZoom)
                    {
                        // Fingers closer than on the last frame zoom out and move the camera away
                        // from the midpoint.
                        if(Vector3.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) < _fdistanceRatio)
                        {
                            Camera.main.orthographicSize += 0.3f;
                            // Translate by RatioPos * smoothDeltaTime covers only a fraction of
                            // the offset: an offset of 10 at 0.02 s moves 0.2 units.
                            Camera.main.transform.Translate(-RatioPos.x * Time.smoothDeltaTime, -RatioPos.y * Time.smoothDeltaTime, 0);
                        }
                        if(Vector3.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position) > _fdistanceRatio)
                        {
                            // Spreading the fingers zooms in, and the drift toward the midpoint
                            // stops once the size is at the minimum.
                            if (Camera.main.orthographicSize > _fMinZoom) {
                                Camera.main.transform.Translate (RatioPos.x * Time.smoothDeltaTime, RatioPos.y * Time.smoothDeltaTime, 0);
                            }
                            Camera.main.orthographicSize -= 0.3f;
                        }

                        // This clamp takes its upper edges from the last AfterSettheCamera call
                        // and its lower edges from the current size.
                        Cameraposition = Camera.main.transform.position;
                        Vector3 v3Clamped = Cameraposition;
                        if (Cameraposition.x >= _XBoundaryPositive) {
                            v3Clamped.x = _XBoundaryPositive;
                        }
                        if (Cameraposition.x <= Camera.main.orthographicSize * Camera.main.aspect) {
                            v3Clamped.x = Camera.main.orthographicSize * Camera.main.aspect;
                        }
                        if (Cameraposition.y >= _YBoundaryPositive) {
                            v3Clamped.y = _YBoundaryPositive;
                        }
                        if (Cameraposition.y <= Camera.main.orthographicSize) {
                            v3Clamped.y = Camera.main.orthographicSize;
                        }
                        Camera.main.transform.position = v3Clamped;
                        // The new baseline makes each step compare consecutive frames, not the
                        // pinch start.
                        _fdistanceRatio =  Vector3.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
                        AfterSettheCamera (touchZero.position);

                    }
                    else 
                    {
                        if (Camera.main.orthographicSize <= _fMinZoom) {
                            Camera.main.orthographicSize = _fMinZoom;
                        }
                        if (Camera.main.orthographicSize >= _fMaxZoom) {
                            Camera.main.orthographicSize = _fMaxZoom;
                        }
                    }
                }
            }

            UpdatePositionAndSize(transform.position, Camera.main.orthographicSize);
        }
        else 
        {
            _bZoom = true;
        }
    }

    private void SetRatio() 
	{
        // The midpoint in pixels goes through the same 4:3 mapping as in AfterSettheCamera.
        Vector3 touchscenter = ((Input.GetTouch(0).position + Input.GetTouch(1).position) * 0.5f);
        PosX = (touchscenter.x - Xaxis) * (16f * Camera.main.orthographicSize / 12f) / Xaxis;
        PosY = (touchscenter.y - Yaxis) * Camera.main.orthographicSize / Yaxis;
        PosX = Camera.main.transform.position.x + PosX;
        PosY = Camera.main.transform.position.y + PosY;
        // Adding and then subtracting the camera position leaves RatioPos as the midpoint's world
        // offset from the camera centre.
        RatioPos.x = - (Camera.main.transform.position.x - PosX);
        RatioPos.y = - (Camera.main.transform.position.y - PosY);
    }

	//capture Projectile
	public void CaptureProjectile (Vector3 pv3StartPos, float pfRange, float pfHeight, float pfStartX, float pfStartY)
	{
		// Growth is allowed only below the maximum zoom minus pfStartY, which is also the cap
		// applied after each step.
		if (Camera.main.orthographicSize < _fMaxZoom - pfStartY) 
		{
            // The view grows when the path's reach plus a margin (1 unit across, 5 up) meets the
            // right or top edge of a view whose bottom-left corner sits at (pfStartX, pfStartY).
            if ((pv3StartPos.x  + pfRange + 1f >= pfStartX + Camera.main.aspect * Camera.main.orthographicSize * 2f)
            || pv3StartPos.y + pfHeight + 5f >= pfStartY + Camera.main.orthographicSize * 2f) 
			{
				// Mathf.Lerp clamps t to 1, so this adds 0.025 * t per call; at 0.016 s with a
				// speed of 10 that is 0.004, so the widening builds up over many calls.
				float AutomaticZoomSize = Camera.main.orthographicSize + (0.5f/20f);
				Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, AutomaticZoomSize, Time.deltaTime * _fAutomaticZoomSpeed);
				if (Camera.main.orthographicSize > _fMaxZoom - pfStartY) {
                    Camera.main.orthographicSize = _fMaxZoom - pfStartY;
				}
                // This re-centres so the bottom-left corner stays at (pfStartX, pfStartY): the
                // centre is the corner plus (aspect * size, size).
                transform.position = new Vector3(pfStartX + Camera.main.aspect * Camera.main.orthographicSize, pfStartY + Camera.main.orthographicSize, transform.position.z);
			}
		}
	}
}
