/*
 * Moves and zooms the camera from its own Update: each frame it eases toward a goal position, adds
 * a fading shake offset, then eases mainCamera's orthographic size toward a zoom goal. Zoom and
 * Shake only store a goal and a realtimeSinceStartup deadline, which those per-frame steps read.
 * Game start, game end and zoom-change messages start preset zooms. A zoom near its end can chain
 * a 6-second zoom to the base size, hand following to the master, or ask for the result window.
 */
using UnityEngine;

public class CameraCore : SingletonUnity<CameraCore> {
    [SerializeField]
    private Camera mainCamera;
    [SerializeField]
    private Vector3 _moveOffset;
    [SerializeField]
    private float cameraBaseSize;
    [SerializeField]
    private float cameraHighSize;
    [SerializeField]
    private float cameraHighSizeEnd;

    private Transform _target;
    private Transform _cameraTransform;

    private float _zoomDuration;
    private float _zoomExpire;
    private float _zoomDest;
    private int _zoomMethod;

    private float _shakingDuration;
    private float _shakingExpire;
    private float _shakingStrength;

    /// <summary>
    /// As this starts at 0, movement also waits through the first 1.5 seconds of Time.time.
    /// </summary>
    private float _stopRateCur;
    private float _stopRate = 1.5f;

    void Awake()
    {
        // Position and shake move the transform of the Camera on this same object, while zoom
        // resizes the serialized mainCamera.
        _cameraTransform = GetComponent<Camera>().transform;
    }

    void Start()
    {
        Messenger.AddListener("ChangeZoom", OnChangeZoom);        
        Messenger.AddListener("gameIsEnd", OnGameEnd);
        Messenger.AddListener("gameIsStart", OnGameStart);        
    }

	public void Init(Transform target)
	{
		mainCamera.orthographicSize = cameraHighSizeEnd;
		Follow (target);
	}

    void OnChangeZoom()
    {
        Zoom(3f, cameraHighSize, 0);
    }

    void OnGameEnd()
    {     
        _target = null;       
        Zoom(4f, cameraHighSizeEnd, 1);
    }  

    void OnGameStart()
    {
        _target = null;
        Zoom(4f, cameraBaseSize, 1);
    }

    public void Follow(Transform target)
    {
        _target = target;  
        
        if(_target != null)
        {
            // The offset is used only in this snap; Update then eases toward the target's x and y
            // and keeps the camera's own z.
            _cameraTransform.position = target.position + _moveOffset;
        }    
    }

    public void Zoom(float duration, float zoomDest, int method = 0)
    {
        _zoomDuration = duration;
        _zoomExpire = Time.realtimeSinceStartup + duration;
        _zoomDest = zoomDest;
        _zoomMethod = method;
    }    

    public void Shake(float duration, float strength)
    {
            _shakingDuration = duration;
            _shakingExpire = Time.realtimeSinceStartup + duration;
            _shakingStrength = strength;        
    }

    public void DeadAndStopAWhile()
    {
        // Uses scaled Time.time, unlike shake and zoom, so the time scale stretches the pause.
        _stopRateCur = Time.time;
    }

    void Update () 
    {
        Vector3 newCameraPosition = Vector3.zero;
        if (_target != null)
        {
            newCameraPosition = new Vector3( _target.position.x, _target.position.y, _cameraTransform.position.z);			 
        }
        else if(GameCore.Instance.GameStart)
        {
            newCameraPosition.z = GameCore.Instance.Master.transform.position.z;
        }
        else
        {
            newCameraPosition.z = _cameraTransform.position.z;
        }

        UpdatePosition(newCameraPosition);
        UpdateShaking();
        UpdateZooming();
    }
	
    void UpdatePosition(Vector3 target)
    {
        if (Time.time - _stopRateCur < _stopRate)
        {
            return;
        }
        // Moves 5% of the remaining gap per frame, e.g. 10 units away leaves 9.5, so the speed
        // depends on frame rate.
        _cameraTransform.position = Vector3.Lerp(_cameraTransform.position, target, 0.05f);
    }

    void UpdateShaking()
    {
        float timeLeft = Mathf.Max(0, _shakingExpire - Time.realtimeSinceStartup);
        if (timeLeft > 0)
        {
			Vector3 shakingOffset = Vector3.zero;		
			shakingOffset.x = Mathf.Cos(Time.realtimeSinceStartup * 80f) * _shakingStrength;
			shakingOffset.y = Mathf.Sin(Time.realtimeSinceStartup * 80f) * _shakingStrength;

			// Secondary
			shakingOffset.x += Mathf.Cos(Time.realtimeSinceStartup * 80f * Mathf.PI) * _shakingStrength * 0.5f;
			shakingOffset.y += Mathf.Sin(Time.realtimeSinceStartup * 80f * Mathf.PI) * _shakingStrength * 0.5f;

			// Falls from 1 to 0 over the shake: halfway through, 1 - 0.5² = 0.75.
			float decay = 1f - Mathf.Pow((1f - timeLeft / _shakingDuration), 2f);
			_cameraTransform.position += shakingOffset * decay;
        }
    }

    void UpdateZooming()
    {
        float timeLeft = Mathf.Max(0, _zoomExpire - Time.realtimeSinceStartup);
        if (timeLeft > 0)
        {
            // The elapsed fraction, 0 at the start and 1 at expiry.
            float elapsedProportion = 1 - timeLeft / _zoomDuration;

            // Method 0 eases in and out: p = 0.25 becomes 0.25 - 1/(2π) ≈ 0.09 and p = 0.5 stays
            // 0.5; method 1 gives p⁵, so 0.5 becomes about 0.03.
            if (_zoomMethod == 0)
            {
                float factor = Mathf.PI * 2;
                elapsedProportion -= Mathf.Sin(elapsedProportion * factor) / factor;
            }
            else
            {
                elapsedProportion = Mathf.Pow(elapsedProportion, 5);
            }

            // The factor is applied to the current size each frame, not the start size, so the
            // size nears the goal sooner than the curve alone suggests.
            mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, _zoomDest, elapsedProportion);
            if (elapsedProportion > 0.9f && !GameCore.Instance.GameStart)
            {
				if(_zoomMethod != 1)
				{
					// Zoom resets the deadline, so the proportion drops back and this branch waits
					// for the new zoom's end.
					Zoom(6f, cameraBaseSize, 0);
				}
				else
				{
					UIManager.Instance.AddShow( EUIType.UIResultWindow);
				}
            }            

            if (elapsedProportion > 0.9f && GameCore.Instance.GameStart)
            {
				if(_zoomMethod != 1)
				{
					Zoom(6f, cameraBaseSize, 0);
				}
                _target = GameCore.Instance.Master.transform;
            }            
        }
    }
}
