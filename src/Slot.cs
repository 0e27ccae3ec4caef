/*
 * Acts as a drop target for DragHandeler items and accepts one only while it has no child, then
 * takes it as a child and notifies an IHasChanged handler up its hierarchy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// Inherits from IDropHandler
public class Slot : MonoBehaviour, IDropHandler
{
    public GameObject item
    {
        get {
            
                if (transform.childCount > 0)
                { 
                    return transform.GetChild(0).gameObject;

                 }
                    return null;
               }
          }
    #region IDropHandler implementation

    public void OnDrop(PointerEventData eventData)
    {
        if(!item && DragHandeler.itemBeingDragged) 
        {
            // The new parent tells DragHandeler.OnEndDrag not to move the item back.
            DragHandeler.itemBeingDragged.transform.SetParent(transform);
            // Calls HasChanged on the nearest object, starting here and moving up through the
            // ancestors, that implements IHasChanged.
            ExecuteEvents.ExecuteHierarchy<IHasChanged>(gameObject, null, (x, y) => x.HasChanged());
        }
    }

    #endregion
}
