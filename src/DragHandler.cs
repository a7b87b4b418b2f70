/*
 * Makes a skill icon draggable. Awake shows either the skill's icon and count or its disabled
 * icon. Drag events then move the shared DragController preview to the pointer and record the
 * dragged skill, and both are cleared when the drag ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragHandler : MonoBehaviour, IBeginDragHandler,IDragHandler, IEndDragHandler
{
    private Vector3 startPosition;
    [SerializeField] private SkillInfo info;
    [SerializeField] private Text numberText;
    private void Awake()
    {
        var Image = GetComponent<Image>();

        Image.sprite = info.Icon;
        numberText.text = info.Number.ToString();

        // Locked skills swap to the disabled icon and hide the count text's parent object.
        if(info.Islock)
        {
            Image.sprite = info.DisalbeIcon;
            numberText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            Image.sprite = info.Icon;  
            numberText.transform.parent.gameObject.SetActive(true);    
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Locked skills ignore every drag event, so no preview appears and DragSkill stays
        // unchanged.
        if (info.Islock)
            return;
        Debug.Log("Begin Drag");
        DragController.Instance.DragObject.SetActive(true);
        DragController.Instance.DragObject.GetComponent<Image>().sprite = info.Icon;
        // The preview starts on top of this icon, so it does not jump before the first OnDrag.
        DragController.Instance.DragObject.transform.position = this.transform.position;
        DragController.Instance.DragSkill = info;
        startPosition = this.transform.position;
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (info.Islock)
            return;
        // This follows Input.mousePosition in screen coordinates rather than the position in
        // eventData.
        DragController.Instance.DragObject.transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (info.Islock)
            return;
        DragController.Instance.DragObject.SetActive(false);
        // Because DragSkill is cleared here, it is only non-null while a drag is in progress.
        DragController.Instance.DragSkill = null;
        Debug.Log("End Drag");
    }

}
