/*
 * Wraps a ProCamera2D camera. Awake turns following off and records the start position, and
 * StartFollow turns it back on. The recovery and death shakes use two separate shake components,
 * each set in the inspector. The dolly zoom fields are ranges you can edit in the inspector.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class CameraFollow : MonoBehaviour {
    /// <summary>
    /// An empty default handler lets the event be raised with no subscriber.
    /// </summary>
    public static event System.Action OnCompleteZoomIn = () => {  };
    public static CameraFollow Instance;
    ProCamera2D proCam;
    [SerializeField]
    private ProCamera2DShake recoveryShakeCam;
    [SerializeField]
    private ProCamera2DShake deadShakeCam;
    ProCamera2DParallax parallaxCam;
    bool isZoomed;
    Vector3 startCamPos;

    [Header("Dolly Zoom")]
    [Range(0.1f, 179.9f)]
    public float TargetFOV = 30f;
    [Range(0f, 10f)]
    public float Duration = 2;
    [Range(-1f, 1f)]
    public float ZoomAmount = -0.2f;
    public EaseType EaseType;

    void Awake() {
        Instance = this;
        proCam = GetComponent<ProCamera2D>();
        // The camera stays still until StartFollow enables it.
        proCam.enabled = false;
        parallaxCam = GetComponent<ProCamera2DParallax>();

        startCamPos = transform.position;
    }

    public void StartFollow() {
        proCam.enabled = true;
    }

    public void ShakeRecovery() {
        Debug.Log("Shake");
        recoveryShakeCam.Shake();
    }

    public void ShakeDead()
    {
        Debug.Log("Shake");
        deadShakeCam.Shake();
    }

    public void StopParallax()
    {

    }

    public void ReFollow() {
       
    }
}
