using System.Linq;
using I2.Loc;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.UI;
using Velnotia.UI.Notification;
using Velnotia.UI.Shop;

/// <summary>
/// Host only, until the scene's root objects and dialog service are built by their own scene part: when the scene
/// lacks them after loading, builds the few the shop's screens need (game controller, player, OK and OK/Cancel
/// dialogs) and opens the shop and settings directly.
/// </summary>
public class SceneShopDeps : MonoBehaviour
{
    private void Awake()
    {
        if (FindObjectOfType<GameController>() == null) new GameObject("GameController").AddComponent<GameController>();
        if (FindObjectOfType<PlayerEventHandler>() == null) new GameObject("Player").AddComponent<PlayerEventHandler>();
        if (FindObjectOfType<PlayerInputUIController>() == null)
        {
            Rewire("ShopButton", () => ShopUIController.I.Open());
            Rewire("SettingsButton", () => SettingsUIController.I.Open());
        }
        if (FindObjectOfType<NotificationWindowUIController>() != null) return;
        var root = new GameObject("Dialogs");
        root.SetActive(false);
        var canvas = Child("DialogsCanvas", root.transform).AddComponent<Canvas>();
        canvas.enabled = false;
        Window<OkNotificationWindow>("Ok", canvas.transform);
        var okCancel = Window<OkCancelNotificationWindow>("OkCancel", canvas.transform);
        Set(okCancel, "_cancelButton", Button("OkCancelCancel", okCancel.transform, "CancelKey"));
        Set(root.AddComponent<NotificationWindowUIController>(), "_bgBackBtn", Button("DialogBack", canvas.transform, null));
        root.SetActive(true);
    }

    private static void Rewire(string name, UnityEngine.Events.UnityAction action)
    {
        var button = EngineLoop.Find(name).GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(action);
    }

    private static T Window<T>(string name, Transform parent) where T : OkNotificationWindow
    {
        var window = Child(name + "Window", parent).AddComponent<T>();
        window.gameObject.AddComponent<Animator>();
        window.gameObject.AddComponent<CanvasGroup>();
        Set(window, "_titleLabel", Child(name + "Title", window.transform).AddComponent<TextMeshProUGUI>(),
            "_descriptionLabel", Child(name + "Desc", window.transform).AddComponent<TextMeshProUGUI>(), "_okBtn", Button(name + "Ok", window.transform));
        return window;
    }

    private static Button Button(string name, Transform parent, string term = "OkKey")
    {
        var button = Child(name, parent).AddComponent<Button>();
        Child(name + "Text", button.transform).AddComponent<TextMeshProUGUI>().gameObject.AddComponent<Localize>().SetTerm(term ?? "");
        return button;
    }

    private static GameObject Child(string name, Transform parent)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }

    private static void Set(object target, params object[] fields)
    {
        for (var i = 0; i < fields.Length; i += 2)
        {
            var t = target.GetType();
            System.Reflection.FieldInfo f = null;
            for (; f == null && t != null; t = t.BaseType)
                f = t.GetField((string)fields[i], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
            f.SetValue(target, fields[i + 1]);
        }
    }
}
