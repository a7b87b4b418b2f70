/*
 * Exposes the last awakened instance statically so other code can trigger effects, and each Emit
 * picks one configured particle system at random and emits one particle.
 */
using UnityEngine;

public class BossParticleController : MonoBehaviour
{
    public static BossParticleController Instance;
    [SerializeField] private ParticleSystem[] emitParticles;
    [SerializeField] private float emitDuration = 0.2f;

    private void Awake()
    {
        Instance = this;
    }

    public void Emit()
    {
        int num = UnityEngine.Random.Range(5, 10);
        EmitRoutine(1);
    }

    void EmitRoutine(int emit)
    {
        // Integer Random.Range excludes the upper bound, so the index stays inside the array.
        int randomEmit = UnityEngine.Random.Range(0, emitParticles.Length);
        var par = emitParticles[randomEmit];
        par.Emit(emit);
    }
}
