/*
 * Names four styles: plastic, pixel, stone and wood.
 */
using UnityEngine;

enum StailState
{
   Plastic,
   Pixel,
   Stone,
   Wood
}
