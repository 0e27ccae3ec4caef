/*
 * Names the game phases: start, playing, animating, pause, end and demo.
 */
using UnityEngine;
enum GameState
{
    Start,
    Playing,
    Animating,
    Pause,
    End,
    Demo,
}
