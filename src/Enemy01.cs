/*
 * Enemy that dies once base damage leaves Health at zero or below.
 */
using UnityEngine;

public class Enemy01 : EnemyBase
{
    public override void TakeDamage()
    {
        base.TakeDamage();
        if (Health <= 0)
        {
            Dead();
        }
    }
}
