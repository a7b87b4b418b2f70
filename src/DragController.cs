/*
 * Shared drag state: the preview object and the skill being dragged.
 */
using UnityEngine;

public class DragController : MonoBehaviour
{
    public static DragController Instance;

    public GameObject DragObject;

    public SkillInfo DragSkill;

    private void Awake()
    {
        Instance = this;

    }
}
