/*
 * Editor-creatable asset holding a prize type, a flag, an icon and a number.
 */
using UnityEngine;


    [CreateAssetMenu(fileName = "SpinItem", menuName = "JalbeTor/SpinItem")]
    public class SpinItemInfo : ScriptableObject
    {
        public SpinItemType Type;
        public bool JustHave;
        public Sprite Icon;
        public int RandomNumber;

}
