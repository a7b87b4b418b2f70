using DG.Tweening;
using UnityEngine;

/// <summary>
/// The top bar waits above the screen and drops into view when play starts.
/// </summary>
public class TopUIDrop : MonoBehaviour
{
    [SerializeField] private float dropHeight = 200;
    [SerializeField] private float dropDuration = 0.5f;
    private Vector3 shownPosition;

    private void Awake()
    {
        shownPosition = transform.localPosition;
        transform.localPosition = shownPosition + new Vector3(0, dropHeight, 0);
    }

    public void Show()
    {
        transform.DOLocalMove(shownPosition, dropDuration).Play();
    }
}
