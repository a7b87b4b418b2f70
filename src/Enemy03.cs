/*
 * Enemy that, when hit and still alive, replays its appear animation at 0.8 speed and is passed to
 * the manager's ReflectEnemy; otherwise its skeleton is mirrored and it dies. The Spine event
 * named by AttackPlayerEvent switches it to Attacking and calls the manager's Enemy03Attack2.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

public class Enemy03 : EnemyBase {

    [SerializeField, SpineAnimation]
    private string BeHitName;

    [SerializeField, SpineAnimation]
    private string AppearName;

    [SerializeField, SpineEvent]
    private string AttackPlayerEvent;

    public override void TakeDamage() {
        base.TakeDamage();
        // 大于0,还没死
        if (Health > 0) {
            aniState.SetAnimation(0, AppearName, false).TimeScale = 0.8f;
            enemyManager.ReflectEnemy(this);
        } else {
            //反射动画时中死亡需要把敌人翻转
            skeAni.skeleton.flipX = !skeAni.skeleton.flipX;
            Dead();
        }
    }

    public override void EventCallBack(string eventName) {
        if (eventName == AttackPlayerEvent) {
            state = EnemyBaseState.Attacking;
            enemyManager.Enemy03Attack2(this);
        }
    }

    protected override void CompleteAnimationCallBack(string aniName) {
        if (aniName == BeHitName) {
            // Plays the appear animation at normal speed, unlike the 0.8 used in TakeDamage.
            aniState.SetAnimation(0, AppearName, false).TimeScale = 1f;
        }
    }

}
