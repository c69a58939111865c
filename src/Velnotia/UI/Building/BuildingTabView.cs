/*
 * Tab view whose Button is looked up lazily on first access and then cached.
 */
namespace Velnotia.UI.Building
{
    using UnityEngine.UI;

    /// <summary>
    /// Визуализация таба.
    /// </summary>
    public class BuildingTabView : UnityEngine.MonoBehaviour
    {
        private Button _button;
        public Button Button
        {
            get { return _button ?? (_button = GetComponent<Button>()); }
        }
    }
}
