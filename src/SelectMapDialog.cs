using UnityEngine;

public class SelectMapDialog : MonoBehaviour
{
    [SerializeField]
    ScrollSnapRect scrollSnap;

    void Start() {
        // Ten levels per page (1-10 on page 0), so level 25 is on page 2.
        scrollSnap.startingPage = (LevelManager.CurrentLevel - 1) / 10;
    }
}
