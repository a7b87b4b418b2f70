/*
 * Declares an empty MonoBehaviour component with no fields, methods or behaviour of its own.
 */
using DG.Tweening;
using UnityEngine;

public class Dialog_Base : MonoBehaviour
{
}
