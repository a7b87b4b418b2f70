using UnityEngine;

public class SelectMapDialog : MonoBehaviour
{
    [SerializeField]
    ScrollSnapRect scrollSnap;

    void Start() {
        // Ten levels per page, so integer division puts level 25 on page 2.
        scrollSnap.startingPage = LevelManager.CurrentLevel / 10;
    }
}
