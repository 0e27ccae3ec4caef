/*
 * Rebuilds the grid string at Start and whenever a slot changes, then sends it to Game2.checker on
 * the main camera. The string has one character per child of slots: the item's name, or '_' when
 * the slot is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Text;

public class Inventory : MonoBehaviour, IHasChanged
{
    [SerializeField] Transform slots;
    [SerializeField] Text inventoryText;

    void Start()
    {
        HasChanged();
    }

    public void HasChanged()
    {
        StringBuilder result = new StringBuilder();
        // The leading space puts slot one at index 1, which matches checker's Substring(1, 4).
        result.Append(" ");
        foreach (Transform slotTransform in slots)
        {
            GameObject item = slotTransform.GetComponent<Slot>().item;
            
            if (item)
            {
                result.Append(item.name);
            }else {
                    result.Append("_"); // если пустой слот
            }
        }

        

        Camera.main.GetComponent<Game2>().checker(result.ToString());
        
        
    }
}
