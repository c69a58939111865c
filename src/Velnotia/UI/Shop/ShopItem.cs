/*
 * Empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;

namespace Velnotia.UI.Shop
{
    public class ShopItem : MonoBehaviour
    {
        
    }
}
