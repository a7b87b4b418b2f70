/*
 * Registers the player's transform as a ProCamera2D target at start, with full influence and no
 * offset; skipped if no player exists.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class ProCamManager : MonoBehaviour {
	
	ProCamera2D proCamera;

	void Awake () {
		proCamera = GetComponent<ProCamera2D>();
		
	}

    private void Start() {
        if (Player.Instance != null) {
            proCamera.AddCameraTarget(Player.Instance.transform, 1, 1, 0, new Vector2(0, 0));    
        }
        
    }

   


}
