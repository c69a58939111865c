using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// The typed commands: tap, hold, drag, type, pick (a dropdown option by its text), slide (a slider to a value), look,
/// goto, wait, show (or show one object), stats, give, xp, online (the sign-in service answers again), ad-fail (the next video fails), quit.
/// </summary>
public class Commands
{
    private readonly TextWriter _out;

    public Commands(TextWriter output)
    {
        _out = output;
    }

    /// <summary>
    /// Runs one command and a frame after it; false on quit.
    /// </summary>
    public bool Run(string line)
    {
        var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return true;
        _out.WriteLine("> " + line.Trim());
        switch (parts[0])
        {
            case "quit":
                return false;
            case "wait":
                EngineLoop.Run(float.Parse(parts[1], CultureInfo.InvariantCulture));
                return true;
            case "show" when parts.Length == 1:
                Show();
                return true;
            case "online":
                Firebase.Auth.FirebaseAuth.Offline = false;
                return true;
            case "ad-fail":
                GoogleMobileAds.Api.MobileAds.FailNext = true;
                return true;
            case "stats": // the player's values
                var p = UltimateSurvival.GameController.LocalPlayer;
                _out.WriteLine($"Level {p.Level.Get()}, XP {p.XP.Get()}/{p.XpForCurrentLevel}, LearnPoints {Velnotia.Storage.RpgData.LearnPoints.Get()}, Health {p.Health.Current:0.#}/{p.Health.MaxHealth:0.#}, Hunger {p.Hunger.Get():0.#}, Thirst {p.Thirst.Get():0.#}, Stamina {p.Stamina.Get():0.#}, Defense {p.Defense.Get()}, Tool {p.EquippedItem.Get()?.Name ?? "none"}");
                return true;
            case "give": // the player receives items (as from loot or a pack): give <item> [count]
                Velnotia.UI.InventoryUIController.I.AddItem(parts[1], parts.Length > 2 ? int.Parse(parts[2]) : 1, out var added);
                _out.WriteLine($"Added {added} {parts[1]}");
                EngineLoop.Frame();
                return true;
            case "xp": // the player gains XP, as from gathering or crafting
                UltimateSurvival.GameController.LocalPlayer.IncreaseXp.Try(int.Parse(parts[1]));
                EngineLoop.Frame();
                return true;
        }
        var target = parts.Length > 1 ? EngineLoop.Find(parts[1]) : null;
        if (target == null)
        {
            _out.WriteLine("No object: " + (parts.Length > 1 ? parts[1] : ""));
            return true;
        }
        switch (parts[0])
        {
            case "tap":
                UnityEngine.EventSystems.InputSimulator.Tap(target);
                break;
            case "hold":
                UnityEngine.EventSystems.InputSimulator.Hold(target, float.Parse(parts[2], CultureInfo.InvariantCulture));
                break;
            case "drag":
                UnityEngine.EventSystems.InputSimulator.Drag(target, EngineLoop.Find(parts[2]));
                break;
            case "show": // one object: active or not, where, turned how far, a camera's field of view, its switched-off parts
                var camera = target.GetComponent<Camera>();
                _out.WriteLine($"{target.name}: {(target.activeSelf ? "active" : "inactive")}, at {target.transform.position}, turned {target.transform.eulerAngles.y:0.#}"
                    + (camera != null ? $", fov {camera.fieldOfView:0.#}" : "") + string.Concat(target.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => ", off " + b.GetType().Name)));
                return true;
            case "look":
                // Points the player's view at the object; after a frame Player.RaycastData holds what it sees.
                var view = UnityEngine.Object.FindObjectOfType<UltimateSurvival.InteractionHandler>().View;
                var d = target.transform.position - view.position;
                view.rotation = Quaternion.Euler(-(float)Math.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
                EngineLoop.Frame();
                var seen = UltimateSurvival.GameController.LocalPlayer.RaycastData.Get();
                _out.WriteLine("Looking at: " + (seen != null ? seen.GameObject.name : "nothing"));
                return true;
            case "pick":
                if (UnityEngine.EventSystems.InputSimulator.CanReceive(target)) { var dropdown = target.GetComponent<TMP_Dropdown>(); dropdown.value = dropdown.options.FindIndex(o => o.text == parts[2]); }
                break;
            case "slide":
                if (UnityEngine.EventSystems.InputSimulator.CanReceive(target)) target.GetComponent<UnityEngine.UI.Slider>().value = float.Parse(parts[2], CultureInfo.InvariantCulture);
                break;
            case "type":
                UnityEngine.EventSystems.InputSimulator.EnterText(target, parts.Length > 2 ? parts[2] : "");
                break;
            case "goto":
                // Puts the player on the ground 3 m before the object, facing it.
                var player = UltimateSurvival.GameController.LocalPlayer.transform;
                var to = target.transform.position;
                var back = new Vector3(player.position.x - to.x, 0, player.position.z - to.z);
                back = back.magnitude > 0.01f ? back.normalized : new Vector3(0, 0, -1);
                player.position = new Vector3(to.x + back.x * 3f, 0, to.z + back.z * 3f);
                player.rotation = Quaternion.Euler(0, Mathf.Atan2(-back.x, -back.z) * Mathf.Rad2Deg, 0);
                break;
            default:
                _out.WriteLine("Unknown command: " + parts[0]);
                break;
        }
        EngineLoop.Frame();
        return true;
    }

    /// <summary>
    /// Prints every text (a disabled button's label marked) and picture (with its fill if partial and its colour unless white) on screen: active, under no switched-off canvas and no faded-out or closed group.
    /// </summary>
    private void Show()
    {
        foreach (var root in EngineLoop.Roots.ToList())
        {
            foreach (var label in root.GetComponentsInChildren<TextMeshProUGUI>())
            {
                if (label.enabled && OnScreen(label.transform))
                {
                    var button = label.transform.parent?.GetComponent<UnityEngine.UI.Button>();
                    _out.WriteLine($"{label.transform.parent?.name}/{label.gameObject.name}: {label.text}" + (button != null && !button.interactable ? " (disabled)" : ""));
                }
            }
            foreach (var image in root.GetComponentsInChildren<UnityEngine.UI.Image>())
            {
                if (image.enabled && image.sprite != null && OnScreen(image.transform))
                {
                    _out.WriteLine($"{image.transform.parent?.name}/{image.gameObject.name}: [{image.sprite.name}]" + (image.fillAmount < 1f ? $" {image.fillAmount:0.##}" : "")
                        + (image.color != Color.white ? " " + image.color : ""));
                }
            }
        }
    }

    private static bool OnScreen(Transform transform)
    {
        for (var t = transform; t != null; t = t.parent)
        {
            var canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled) return false;
            var group = t.GetComponent<CanvasGroup>();
            if (group != null && (group.alpha <= 0f || !group.blocksRaycasts)) return false;
        }
        return true;
    }
}
