/*
 * Places a MeleeWeaponTrail's base and tip transforms on two weapon bones each frame so the trail
 * follows the blade. The bones are looked up once in Start, and only for weapons that use a trail;
 * otherwise LateUpdate does nothing.
 */
using UnityEngine;
using Spine.Unity;

public class PlayerWeaponTrail : MonoBehaviour
{
    [SerializeField]
    private Transform baseTransfrom;

    [SerializeField]
    private Transform tipTransfrom;

    [SerializeField]
    private SkeletonAnimation skeAni;

    private Spine.Bone posBone1;
    private Spine.Bone posBone2;

    private GameObject trailGo;

    public bool Use;

    private void Start() {
      if (WeaponManager.Instance.CurrentWeapon.UsingTrailder) {
            posBone1 = skeAni.skeleton.FindBone(WeaponManager.Instance.CurrentWeapon.TrailPosition1);
            posBone2 = skeAni.skeleton.FindBone(WeaponManager.Instance.CurrentWeapon.TrailPosition2);
        }
    }

    private void LateUpdate() {
        if (!Use) return; 
        // LateUpdate runs after the animation update, so bone positions match this frame's pose;
        // Use and Emit are set every frame while Use is true, so Off only lasts if Use is also
        // cleared.
        if (posBone1 != null && posBone2 != null) {
            var mt = GetComponent<MeleeWeaponTrail>();
            mt.Use = true;
            mt.Emit = true;
            baseTransfrom.position = posBone1.GetWorldPosition(skeAni.transform);
            tipTransfrom.position = posBone2.GetWorldPosition(skeAni.transform);
        }
    }

    public void Off()
    {
        var mt = GetComponent<MeleeWeaponTrail>();
        mt.Use = false;
        mt.Emit = false;
        // Finds an object named "Trail" anywhere in the scene and deactivates it if present.
        trailGo = GameObject.Find("Trail");
        if (trailGo != null)
        {
            trailGo.SetActive(false);
        }
    }
}
