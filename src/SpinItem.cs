/*
 * One wheel slice, holding its icon, its prize type and its text.
 */
using UnityEngine;
using UnityEngine.UI;


    public class SpinItem : MonoBehaviour
    {
        public Image spinIcon;
        public SpinItemType Type;
        public string Description;
    }
