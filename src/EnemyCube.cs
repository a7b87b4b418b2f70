/*
 * Enemy cube that stores its side and slides along x by tween.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyCube : MonoBehaviour {

    public enum EnemyCubeState 
	{
        Idle,
        Running,
        Trigger,
        Dead,
    }

    public EnemyCubeState state;

    public int side {get;set;}

    public void SetSide (int side) {
        this.side = side;
    }

    public void Move (float distance) {
        // Relative 0.1s tween against its side: side -1 with distance 2 shifts x by +2.
        transform.DOMoveX(-distance * side, 0.1f).SetRelative();
    }
}
