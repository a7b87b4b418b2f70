// Stand-ins for the third-party scripts the scenes use: ScrollSnapRect (the map's paged scroll view)
// and MeleeWeaponTrail (the weapon's trail); they keep what is set on them.
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour
{
    public int startingPage;
}

public class MeleeWeaponTrail : MonoBehaviour
{
    public bool Use;
    public bool Emit;
}
