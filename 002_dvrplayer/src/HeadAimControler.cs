/*
 * Drives a gaze-dwell reticle that turns a steady gaze into a tap. StartSightLoad is triggered by
 * OnBegin events from VRInputManager or the current VideoState, and it adds LoadSighting to
 * OnSighting. FixedUpdate then invokes OnSighting every physics step, which fills the aimCircle
 * Image over interval seconds. When the fill finishes, OnSightComplete sets InputManager.Tap if
 * sharedHitInfo (written by VRInputManager) has a collider, and VRInputModule then clicks the
 * gazed object. A Mouse0 press takes the same tap path at once and also shows the video player
 * bar.
 */
using UnityEngine;
using TORBENIXConfig;

public class HeadAimControler : MonoBehaviour {

	public GameObject targetCamera;
	VRInputManager dim;
	GameObject uiRoot;
    Material aimMaterial;
    /// <summary>
    /// Slightly above 1, so the fill reaches full (fillAmount clamps at 1) at about 1.98 s, just
    /// before the 2 s interval completes.
    /// </summary>
    private float maxValue = 1.01f;
    private float progerss = 0;
    private float minValue = 0;

    private float valuePerSecond;

    private float interval = 2f;

    public event System.Action OnSighting;

    private float startTime;

    /// <summary>
    /// Local z distance at which the reticle sits in front of the camera.
    /// </summary>
    private float headAim = 15;

    // Written every frame by VRInputManager with what the gaze ray hits.
    public RaycastHit sharedHitInfo;

	private SpriteRenderer sr;
    public RaycastHit GetHitInfo
    {
        get
        {
            return sharedHitInfo;
        }
    }

    private bool mSwitcher = true;

    private bool lastTrigger;
    private bool isTrigger;
    private GameObject lastHitObj;
	// Use this for initialization
	void Start () 
    {

        // With the defaults this is 1.01 / 2 = 0.505 fill per second.
        valuePerSecond = maxValue / interval;

		// Transform.Find returns null for a missing child, so this line throws if the sprite child
		// is absent.
		sr = this.transform.Find ("HEADAIM_center_spot_ui").GetComponent<SpriteRenderer>();
        
        aimCircle = this.transform.Find("aimCircle").gameObject;
        if (aimCircle != null)
        {
            // Start with an empty ring.
            SetFloat(0);
        }
        
        if (targetCamera != null)
		{
			transform.SetParent(targetCamera.transform);
			transform.localPosition = new Vector3(0,0,headAim);
		}

        // dim is assigned only in ChangeHead, so ChangeHead must run before Start or this
        // subscription throws.
        dim.OnBegin += StartSightLoad;
        dim.OnFinish += StopSightLoad;
	}

    /// <summary>
    /// Precondition: the current state must be a VideoState, or the as-cast yields null and the
    /// subscription throws.
    /// </summary>
    public void AddEvent()
    {
        FSMStateMachine sm = ClientDaemon.Instance.stateMachine;
        FSMState videoState = sm.getCurState();
        (videoState as VideoState).OnBegin += StartSightLoad;
        (videoState as VideoState).OnFinish += StopSightLoad;
    }

    /// <summary>
    /// Mirrors AddEvent; removing a handler that was never added does nothing.
    /// </summary>
    public void DeleteEvent()
    {
        FSMStateMachine sm = ClientDaemon.Instance.stateMachine;
        FSMState videoState = sm.getCurState();
        (videoState as VideoState).OnBegin -= StartSightLoad;
        (videoState as VideoState).OnFinish -= StopSightLoad;
    }

    public void ChangeHead(GameObject vrManager)
    {
        // Needs the Head/TorbenixCamera/LeftCamera path under vrManager; any missing link throws.
        targetCamera = vrManager.transform.Find("Head").Find("TorbenixCamera").Find("LeftCamera").gameObject;
        this.transform.parent = targetCamera.transform;

        this.transform.localPosition = new Vector3(0, 0, headAim);
        this.transform.localRotation = Quaternion.identity;
        // Looks the UI root up by its cloned instance name and rewires its VRInputManager and
        // Canvas to the new head camera.
        uiRoot = GameObject.Find("UIRoot(Clone)");
        dim = uiRoot.transform.FindChild("EventSystem").GetComponent<VRInputManager>();
        dim.aimCircle = this.gameObject;
        // The Canvas uses this camera as its world camera, so UI raycasts follow the new head.
        uiRoot.transform.FindChild("Canvas").GetComponent<Canvas>().worldCamera = targetCamera.GetComponent<Camera>();
        dim.Reset(targetCamera);
    }

    /// <summary>
    /// Only a gaze that currently hits a collider produces a tap; VRInputModule.Process consumes
    /// the flag and clears it.
    /// </summary>
    private void OnSightComplete()
    {
        if (GetHitInfo.collider != null)
        {
            InputManager.Tap = true;
        }
    }

    private void OnEnterComplete()
    {
        if (GetHitInfo.collider != null)
        {
            lastHitObj = GetHitInfo.collider.gameObject;
        }
    }

    private void OnLeaveComplete()
    {
    }

    void Update() 
    {
        // A mouse click cancels any running fill, taps immediately and opens the player bar.
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            TorbenixLog.LogError("in the headaimcontroler.cs");
            StopSightLoad();
            OnSightComplete();
            ShowVideoPlayerBar();
        }
        
    }

    void FixedUpdate()
    {
        // Runs whatever is subscribed, which is normally LoadSighting added by StartSightLoad.
        if(OnSighting != null)
        {
            OnSighting();
        }
    }

	public void StartSightLoad()
    {
        if (!mSwitcher)
            return;
        // Dwell time is measured in fixed time because LoadSighting runs from FixedUpdate.
        startTime = Time.fixedTime;
        // Each call adds another copy of LoadSighting; StopSightLoad clears all copies at once.
        this.OnSighting += LoadSighting;
    }
    public void StopSightLoad()
    {
        // Assigning null drops every handler on OnSighting, not only LoadSighting.
        this.OnSighting = null;
        SetFloat(0);
    }

    void LoadSighting()
    {
        if (aimCircle != null)
        {
            float currentTime = Time.fixedTime;
            float deltaTime = currentTime - startTime;
            // Example: if the dwell started at 10.0, then at 11.0 the fill is 0.505; at 12.02 the
            // delta of 2.02 exceeds 2, so the tap fires and the fill resets.
            if (deltaTime > interval)
            {
                startTime = currentTime;
                progerss = 0;
                OnSightComplete();
                // Clearing here makes the tap fire once per dwell; a new dwell needs another
                // StartSightLoad.
                OnSighting = null;
            }
            else
            {
                progerss = deltaTime * valuePerSecond;
            }
            SetFloat(progerss);
        }
        
    }
	//for the aimLoad
    public void SetFloat(float fillAmount)
    {
        if (aimCircle != null)
        {
            aimCircle.GetComponent<UnityEngine.UI.Image>().fillAmount = fillAmount;
        }
        
    }

    public void SetTheAimSwitch(bool switcher)
    {
        mSwitcher = switcher;
        // While switched off (loading) the aim is hidden and no gaze fill runs.
        if (sr != null)
            sr.enabled = switcher;
        if (switcher)
            ShowCircle();
        else
        {
            // Switching off cancels any dwell in progress, so no tap can fire while hidden.
            StopSightLoad();
            HideCircle();
        }
    }

    private GameObject aimCircle;
    public void HideCircle()
    {
        if (aimCircle != null)
        {
            aimCircle.SetActive(false);
        }
    }

    public void ShowCircle()
    {
        if (aimCircle != null)
        {
            aimCircle.SetActive(true);
        }
    }

    public void HideAlpha()
    {
        if (sr == null)
            return;
        // Keeps the sprite enabled but fully transparent; ShowAlpha restores full opacity.
        sr.color = new Color(1,1,1,0);
    }

	public void ShowAlpha()
    {
        if (sr == null)
            return;
		sr.color = new Color(1,1,1,1);
	}

    private void ShowVideoPlayerBar()
    {
        // The bar is shown only when AppstoreVRManager.Instance.flag is set and the current state
        // is a VideoState.
        if (AppstoreVRManager.Instance.flag)
        {
            FSMStateMachine sm = ClientDaemon.Instance.stateMachine;
            FSMState curState = sm.getCurState();
            Debug.Log("ShowVideoPlayerBar's curState: " + curState);
            if (curState is VideoState)
            {
                VideoState videoState = curState as VideoState;
                Debug.Log("videoState.isPlay: " + videoState.isPlay);
                videoState.ResetPlayPageUIIsShow(true);
                videoState.ShowVideoPlayerActionBar(true);
            }
        }
    }
}
