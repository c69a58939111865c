// Stand-in for UnityEngine.EventSystems (Unity UI package): handler interfaces, PointerEventData, UIBehaviour; plus InputSimulator, the host's touch input
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public Vector2 screenPosition;
        public Vector3 worldPosition;
        public float distance;
        public bool isValid { get { return gameObject != null; } }
    }

    public class BaseEventData
    {
        public bool used { get; private set; }
        public void Use() { used = true; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public int pointerId { get; set; }
        public InputButton button { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public bool eligibleForClick { get; set; }
        public int clickCount { get; set; }
        public bool dragging { get; set; }
        public Camera pressEventCamera { get; set; }
        public Camera enterEventCamera { get; set; }
    }

    /// <summary>Base of the UI components. No Reset(): game classes declare their own.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void Start() { }
        public virtual bool IsActive() { return enabled && gameObject.activeInHierarchy; }
    }

    public abstract class BaseRaycaster : UIBehaviour { }

    /// <summary>
    /// Stand-in only: the host's finger. Events go where Unity's touch input module sends them: to the
    /// nearest object at or above the touched one that has an enabled handler, to every handler on it.
    /// A touch does not land (false) on an inactive object, under a disabled Canvas or GraphicRaycaster,
    /// or under a CanvasGroup that does not block raycasts.
    /// </summary>
    public static class InputSimulator
    {
        private static Camera _eventCamera;

        public static bool CanReceive(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool groups = true;
            for (var t = go.transform; t != null; t = t.parent)
            {
                var canvas = t.GetComponent<Canvas>();
                if (canvas != null && !canvas.enabled) return false;
                var raycaster = t.GetComponent<GraphicRaycaster>();
                if (raycaster != null && !raycaster.enabled) return false;
                var group = t.GetComponent<CanvasGroup>();
                if (!groups || group == null || !group.enabled) continue;
                if (!group.blocksRaycasts) return false;
                if (group.ignoreParentGroups) groups = false;
            }
            return true;
        }

        /// <summary>Pointer enter, down, up, click, exit. A Button invokes onClick when active and interactable.</summary>
        public static bool Tap(GameObject go)
        {
            if (!CanReceive(go)) return false;
            var e = Press(go);
            Release(e, go);
            return true;
        }

        /// <summary>Pointer down, then EngineLoop frames of <paramref name="step"/> seconds for the duration, then up and click.</summary>
        public static bool Hold(GameObject go, float seconds, float step = 1f / 30f)
        {
            if (!CanReceive(go)) return false;
            var e = Press(go);
            for (int i = (int)Math.Ceiling(seconds / step - 1e-4); i > 0; i--) EngineLoop.Frame(step);
            Release(e, CanReceive(go) ? go : null);
            return true;
        }

        /// <summary>
        /// Press on <paramref name="from"/>, begin drag and drag there (pointerDrag = the drag handler at from),
        /// move over <paramref name="to"/> (pointerEnter and pointerCurrentRaycast.gameObject = to), release:
        /// pointer up on from, drop on to, end drag on from. A from with a collider gets OnMouseDrag with the move as "Mouse X".
        /// </summary>
        public static bool Drag(GameObject from, GameObject to)
        {
            if (!CanReceive(from)) return false;
            var e = Press(from);
            var over = CanReceive(to) ? to : null;
            if (over != null) e.position = ScreenPoint(over, e.pressEventCamera);
            e.delta = e.position - e.pressPosition;
            if (from.GetComponent<Collider>() != null)
            {
                Input.mouseX = e.delta.x * 0.1f;
                EngineLoop.MouseDrag(from);
                Input.mouseX = 0f;
            }
            e.pointerCurrentRaycast = new RaycastResult { gameObject = over, screenPosition = e.position };
            Enter(e, over);
            if (e.pointerDrag != null)
            {
                Execute<IBeginDragHandler>(e.pointerDrag, h => h.OnBeginDrag(e));
                e.dragging = true;
                if (e.pointerPress != e.pointerDrag)
                {
                    Execute<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e));
                    e.eligibleForClick = false;
                    e.pointerPress = null;
                }
                Execute<IDragHandler>(e.pointerDrag, h => h.OnDrag(e));
            }
            Release(e, over);
            return true;
        }

        /// <summary>Types into the TMP_InputField at or above go: sets text, then raises onEndEdit.</summary>
        public static bool EnterText(GameObject go, string text)
        {
            var field = go != null && CanReceive(go) ? go.GetComponentInParent<TMPro.TMP_InputField>() : null;
            if (field == null || !field.IsActive() || !field.IsInteractable()) return false;
            field.text = text;
            field.onEndEdit.Invoke(field.text);
            return true;
        }

        private static PointerEventData Press(GameObject go)
        {
            var cam = EventCamera(go);
            var pos = ScreenPoint(go, cam);
            var hit = new RaycastResult { gameObject = go, screenPosition = pos };
            var e = new PointerEventData { position = pos, pressPosition = pos, pressEventCamera = cam, enterEventCamera = cam,
                pointerCurrentRaycast = hit, pointerPressRaycast = hit, eligibleForClick = true, clickCount = 1 };
            Enter(e, go);
            var press = ExecuteHierarchy<IPointerDownHandler>(go, h => h.OnPointerDown(e));
            e.pointerPress = press != null ? press : Handler<IPointerClickHandler>(go);
            e.rawPointerPress = go;
            e.pointerDrag = Handler<IDragHandler>(go);
            return e;
        }

        private static void Release(PointerEventData e, GameObject over)
        {
            Execute<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e));
            var click = Handler<IPointerClickHandler>(over);
            if (e.pointerPress != null && e.pointerPress == click && e.eligibleForClick)
                Execute<IPointerClickHandler>(e.pointerPress, h => h.OnPointerClick(e));
            else if (e.pointerDrag != null && e.dragging)
                ExecuteHierarchy<IDropHandler>(over, h => h.OnDrop(e));
            e.eligibleForClick = false;
            e.pointerPress = null;
            e.rawPointerPress = null;
            if (e.pointerDrag != null && e.dragging) Execute<IEndDragHandler>(e.pointerDrag, h => h.OnEndDrag(e));
            e.dragging = false;
            e.pointerDrag = null;
            Enter(e, null);
        }

        /// <summary>Exit to the old chain of objects and enter to the new one, leaving out their common ancestors.</summary>
        private static void Enter(PointerEventData e, GameObject go)
        {
            if (e.pointerEnter == go) return;
            var oldChain = Chain(e.pointerEnter);
            var newChain = Chain(go);
            foreach (var o in oldChain)
                if (!newChain.Contains(o)) Execute<IPointerExitHandler>(o, h => h.OnPointerExit(e));
            e.pointerEnter = go;
            foreach (var o in newChain)
                if (!oldChain.Contains(o)) Execute<IPointerEnterHandler>(o, h => h.OnPointerEnter(e));
        }

        private static List<GameObject> Chain(GameObject go)
        {
            var list = new List<GameObject>();
            for (var t = go != null ? go.transform : null; t != null; t = t.parent) list.Add(t.gameObject);
            return list;
        }

        private static List<T> Targets<T>(GameObject go) where T : class
        {
            var list = new List<T>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (var c in go.GetComponents<Component>())
                if (c is T h && (!(c is Behaviour b) || b.enabled)) list.Add(h);
            return list;
        }

        private static GameObject Handler<T>(GameObject go) where T : class
        {
            for (var t = go != null ? go.transform : null; t != null; t = t.parent)
                if (Targets<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }

        /// <summary>As Unity's event system: a handler that throws is logged (and kept in EngineLoop.Exceptions); the rest still run.</summary>
        private static void Execute<T>(GameObject go, Action<T> call) where T : class
        {
            foreach (var h in Targets<T>(go))
            {
                try { call(h); }
                catch (Exception e) { EngineLoop.Exceptions.Add(e); Debug.LogException(e); }
            }
        }

        private static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : class
        {
            var target = Handler<T>(go);
            Execute(target, call);
            return target;
        }

        private static Vector2 ScreenPoint(GameObject go, Camera cam)
        {
            var p = cam.WorldToScreenPoint(go.transform.position);
            return new Vector2(p.x, p.y);
        }

        /// <summary>The canvas's worldCamera, else Camera.main, else a disabled camera kept for UI events.</summary>
        private static Camera EventCamera(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                var canvas = t.GetComponent<Canvas>();
                if (canvas != null && canvas.worldCamera != null) return canvas.worldCamera;
            }
            var main = Camera.main;
            if (main != null) return main;
            if (_eventCamera == null)
            {
                var holder = new GameObject();
                holder.name = "EventSystem";
                _eventCamera = holder.AddComponent<Camera>();
                _eventCamera.enabled = false;
            }
            return _eventCamera;
        }
    }
}
