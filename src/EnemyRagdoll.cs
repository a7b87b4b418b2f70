/*
 * Switches the enemy to its Spine 2D ragdoll and pushes the root body with an impulse: the
 * normalized direction, its x mirrored by side, times a random float force from 900 to 1200.
 */
using Spine.Unity.Modules;
using UnityEngine;

[RequireComponent(typeof(SkeletonRagdoll2D))]
public class EnemyRagdoll : MonoBehaviour
{
    private SkeletonRagdoll2D ragdoll;
    private const float RagdollPower = 1200;

    private void Awake()
    {
        ragdoll = GetComponent<SkeletonRagdoll2D>();
    }

    public void RagDoll(int side, Vector2 direction)
    {
        direction.Normalize();
        ragdoll.Apply();
        Vector2 force = new Vector2(direction.x * side, direction.y) * Random.Range(900, RagdollPower);
        ragdoll.RootRigidbody.AddForce(force, ForceMode2D.Impulse);
    }
}
