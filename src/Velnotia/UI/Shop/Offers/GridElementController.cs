/*
 * Shows one grid cell with an item sprite and a count label; when no sprite is given, the image is
 * tinted a translucent black.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI.Shop.Offers
{
    public class GridElementController : MonoBehaviour
    {
        [SerializeField]
        private Image _image;
        [SerializeField]
        private TextMeshProUGUI _counter;

        public void Init(Sprite sprite, string count)
        {
            if (sprite == null)
            {
                _image.color = new Color32(0, 0, 0, 55);
            }
            _image.sprite = sprite;
            _counter.text = count;
        }
    }
}
