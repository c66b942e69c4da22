/*
 * Places the main and UI cameras for zoom and view mode and tracks a mount offset. Start reads the
 * saved zoom setting and applies ZoomIn or ZoomOut, and both of these write the setting back, so
 * the choice lasts between sessions. The zoom button flips zoom through ZoomToggle. ToggleCamera
 * switches between third and first person while keeping the current zoom state. Mounted and
 * end-mount events set or clear mountOffset, and Instance points at whichever component ran Awake
 * last.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    public Vector3 cameraPosition;
    public static FollowTarget Instance;

    public Transform target;
    public Camera mainCamera;
    public Camera uiCamera;
    [SerializeField]    private UnityEngine.UI.Button zoomToggleButton;
    /// <summary>
    /// Local positions used when zoomed: zoomCameraPos for first person, zoomCameraPosTPS for third
    /// person.
    /// </summary>
    [SerializeField]    private Vector3 zoomCameraPos;
    [SerializeField]    private Vector3 zoomCameraPosTPS;

    private Vector3 vel;
    private static Vector3 mainCameraLocation;
    private static Quaternion mainCameraRotation;

    private bool followPlayer;
    private Vector3 followBasePos;

    /// <summary>
    /// The main camera's local position for the current zoom and view mode. Awake seeds it from the
    /// camera, but Start overwrites it through ZoomIn or ZoomOut.
    /// </summary>
    private Vector3 cameraInitPos;
    private Vector3 cameraSavePos;
    private bool isZooming;
    private bool tpCamera;//true = third person, false = first person
    /// <summary>
    /// The current mount's offset, or zero when the player is not mounted.
    /// </summary>
    private Vector3 mountOffset;
    
    private void Awake()
    {
        Instance = this;
        cameraInitPos = mainCamera.transform.localPosition;
        tpCamera = true;
        followPlayer = true;
    }

    void Start()
    {
        // A missing key reads as 0, so the first run starts zoomed out.
        if (PlayerPrefs.GetInt(PlayerPrefsValues.IS_ZOOM) == 0)
        {
            ZoomOut();
        }
        else
        {
            ZoomIn();
        }

        mountOffset = Vector3.zero;
    }

    void OnEnable()
    {
        // Added here and removed in OnDisable, so re-enabling never registers a handler twice.
        zoomToggleButton.onClick.AddListener(OnZoomToggleClicked);
        EventsController.OnMountedEvent += EventsController_OnMountedEvent;
        EventsController.OnEndMountEvent += EventsController_OnEndMountEvent;
    }

    private void EventsController_OnEndMountEvent(MountAI mount)
    {
        mountOffset = Vector3.zero;
    }

    private void EventsController_OnMountedEvent(MountAI mount)
    {
        mountOffset = mount.offset;
    }

    private void OnDisable()
    {
        zoomToggleButton.onClick.RemoveListener(OnZoomToggleClicked);
        EventsController.OnMountedEvent -= EventsController_OnMountedEvent;
        EventsController.OnEndMountEvent -= EventsController_OnEndMountEvent;
    }

    private void OnZoomToggleClicked()
    {
        ZoomToggle(ToggleType.IsZoomed);
    }

    /// <summary>
    /// Only IsZoomed flips the zoom state; other toggle types do nothing.
    /// </summary>
    private void ZoomToggle(ToggleType toggle)
    {
        if(toggle== ToggleType.IsZoomed)
        {
            if (isZooming)
            {
                isZooming = false;
                ZoomOut();
            }
            else
            {
                isZooming = true;
                ZoomIn();
            }
        }
    }

    public void ZoomIn()
    {
        isZooming = true;
        if(tpCamera)
        {
            cameraInitPos = zoomCameraPosTPS;
        }
        else
        {
            cameraInitPos = zoomCameraPos;
        }
        mainCamera.transform.localPosition = cameraInitPos;
        // The UI camera uses zoomCameraPos in either view mode.
        uiCamera.transform.localPosition = zoomCameraPos;
        // Saving 1 makes the next Start zoom in.
        PlayerPrefs.SetInt(PlayerPrefsValues.IS_ZOOM, 1);
    }

    /// <summary>
    /// Both view modes return the main and UI cameras to zero.
    /// </summary>
    public void ZoomOut()
    {
        isZooming = false;
        if(tpCamera)
        {
            cameraInitPos = Vector3.zero;
        }
        else
        {
            cameraInitPos = Vector3.zero;
        }
        mainCamera.transform.localPosition = cameraInitPos;
        uiCamera.transform.localPosition = Vector3.zero;
        // Saving 0 makes the next Start zoom out.
        PlayerPrefs.SetInt(PlayerPrefsValues.IS_ZOOM,0);
    }

    public void ShowBase(Vector3 pos)
    {
    }

    public void ToggleCamera()
    {
        // The zoom flag picks the new position: zoomed third person goes to zoomCameraPosTPS,
        // zoomed first person to zoomCameraPos, and unzoomed to zero. Only the main camera moves.
        tpCamera = !tpCamera;
        if(tpCamera)
        {
            cameraInitPos = isZooming ? zoomCameraPosTPS : Vector3.zero;
        }
        else
        {
            cameraInitPos = isZooming ? zoomCameraPos : Vector3.zero;
        }
        mainCamera.transform.localPosition = cameraInitPos;

    }

    public void StartBaseFollow()
    {
        followPlayer = true;
        // Hides the UI camera by deactivating its GameObject.
        uiCamera.gameObject.SetActive(false);
    }

    void LateUpdate()
    {
    }
}
