/*
 * Singleton that keeps the active AnimationData, hands out random attacks from it and counts each
 * attack reported through UpdateAttack.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour {
    public static ComboManager Instance;
    
    public float ResetComboTime = 1;
    
    AnimationData aniData;
    StickAttackInfo lastAttackInfo;
    float countTime;
    int attackIndex;
    // Use this for initialization
    void Awake () {
        Instance = this;
    }

    public void SetData (AnimationData animationData) {
        aniData = animationData;
    }

    public void UpdateAttack (StickAttackInfo attackInfo) {
        attackIndex++;
        lastAttackInfo = attackInfo;
    }

    public StickAttackInfo GetAttackInfo () {
        // SetData must run first; the int Range excludes its upper bound, so three attacks give
        // index 0, 1 or 2.
        int index = UnityEngine.Random.Range(0, aniData.attackInfo.Count);
        return aniData.attackInfo[index];
    }

}
