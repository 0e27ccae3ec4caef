/*
 * Records a tile's starting and current grid position together with the scene object that shows
 * it.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class Piece
    {
        public int OriginalI { get; set; }
        public int OriginalJ { get; set; }
        public int CurrentI { get; set; }
        public int CurrentJ { get; set; }
        public GameObject GameObject { get; set; }
    }
}
