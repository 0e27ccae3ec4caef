/*
 * Shifts the linked scrollbar's value by the given amount, which Unity clamps to the range zero to
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
public class bar : MonoBehaviour
{
    public Scrollbar Bar;
    public void Scrolling(float sc)
    {
        Bar.value += sc;
     }
}
