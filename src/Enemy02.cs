/*
 * Enemy that, when hit, either plays its hit animation and slides back along Side, then attacks
 * once that animation finishes, or is knocked farther and dies.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

public class Enemy02 : EnemyBase {

    [SerializeField, SpineAnimation]
    private string BeHitName;

    public override void TakeDamage() {
        base.TakeDamage();
        // 大于0,还没死
        if (Health > 0) {
            state = EnemyBaseState.BeHit;
            aniState.SetAnimation(0, BeHitName, false);
            // SetRelative makes this an offset, so with Side = 1 the enemy moves 4 units along X
            // in 0.08 seconds.
            transform.DOMoveX(Side * 4, 0.08f).SetRelative().Play();
        }
        //<=0 死亡
        if (Health <= 0) {
            transform.DOMoveX(Side * 6, 0.1f).SetRelative().Play();
            Dead();
        }
    }

    protected override void CompleteAnimationCallBack(string aniName) {
        // Only the end of the hit animation starts an attack.
        if (aniName == BeHitName) {
            state = EnemyBaseState.Attacking;
            enemyManager.EnemyAttack(this);
        }
    }

}
