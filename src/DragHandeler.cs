/*
 * Lets a UI object follow the pointer while dragged, exposes it to Slot through a static field,
 * and puts it back where it started if no drop gave it a new parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandeler : MonoBehaviour, IBeginDragHandler , IDragHandler, IEndDragHandler
{

    /// <summary>
    /// Slot.OnDrop reads this field, and it is null when no drag is in progress.
    /// </summary>
    public static GameObject itemBeingDragged;
    Vector3 startPosition;
    Transform startParent;

    #region IBeginDragHandler implementation

    public void OnBeginDrag(PointerEventData eventData)
    {
        itemBeingDragged = gameObject;
        startPosition = transform.position;
        startParent = transform.parent;
        // Lets raycasts pass through the dragged item so that a Slot underneath receives the drop.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    #endregion

    #region IDragHandler implementation

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    #endregion

    #region IEndDragHandler implementation

    public void OnEndDrag(PointerEventData eventData)
    {
        itemBeingDragged = null;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        // A Slot that accepts the drop changes the parent, so an unchanged parent means the item
        // returns to its start.
        if (transform.parent == startParent) transform.position = startPosition;
    }

    #endregion
}
