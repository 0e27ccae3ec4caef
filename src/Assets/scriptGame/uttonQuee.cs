/*
 * Offers a method that quits the running application when called.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Assets.scriptGame
{
    public class uttonQuee : MonoBehaviour
    {
        public void Exit()
        {
            Application.Quit();
        }
    }
}
