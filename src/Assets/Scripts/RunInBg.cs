/*
 * Sets Application.runInBackground when the component starts, so the app keeps running while
 * unfocused.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class RunInBg : MonoBehaviour
    {
        private void Start()
        {
            Application.runInBackground = true;
        }
    }
}
