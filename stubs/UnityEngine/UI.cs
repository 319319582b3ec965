// Stand-in for the Unity engine (not Unity's code): events, the UI components, TextMesh Pro's
// text, input field and dropdown, and the pointer: which UI element or collider lies under it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// Persistent listeners are those a scene sets (a target and a method name): they are copied
    /// to clones with the target remapped. Listeners added at run time are not.
    /// </summary>
    public abstract class UnityEventBase
    {
        internal List<KeyValuePair<Object, string>> persistent = new List<KeyValuePair<Object, string>>();

        public void AddPersistentListener(Object target, string methodName)
        {
            persistent.Add(new KeyValuePair<Object, string>(target, methodName));
        }

        internal UnityEventBase CloneWith(Func<object, object> remap)
        {
            UnityEventBase e = (UnityEventBase)Activator.CreateInstance(GetType());
            e.persistent = persistent.Select(p => new KeyValuePair<Object, string>((Object)remap(p.Key), p.Value)).ToList();
            return e;
        }

        protected void InvokePersistent(object arg)
        {
            foreach (var p in persistent)
            {
                if (!p.Key) continue;
                Object target = p.Key;
                MethodInfo m = Host.FindMethod(target.GetType(), p.Value);
                if (m == null) throw new MissingMethodException(target.GetType().Name, p.Value);
                m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction a) { calls.Add(a); }
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction a in calls.ToList()) a();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) { calls.Add(a); }
        public void Invoke(T0 arg)
        {
            InvokePersistent(arg);
            foreach (UnityAction<T0> a in calls.ToList()) a(arg);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position;
    }
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }
    }
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : Events.UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public bool isOnValue;
        public bool isOn
        {
            get { return isOnValue; }
            set { if (isOnValue != value) { isOnValue = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : Events.UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValueField, maxValueField = 1f, valueField;
        public bool wholeNumbers;

        public float minValue { get { return minValueField; } set { minValueField = value; Set(valueField); } }
        public float maxValue { get { return maxValueField; } set { maxValueField = value; Set(valueField); } }
        /// <summary>Clamped to min..max; the event is raised only on a change.</summary>
        public float value { get { return valueField; } set { Set(value); } }

        float Clamp(float v)
        {
            v = Mathf.Clamp(v, minValueField, maxValueField);
            return wholeNumbers ? Mathf.Round(v) : v;
        }
        void Set(float v)
        {
            v = Clamp(v);
            if (v == valueField) return;
            valueField = v;
            onValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : Events.UnityEvent<string> { }
        public class OnChangeEvent : Events.UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public string textValue = "";
        public string text
        {
            get { return textValue; }
            set { string v = value ?? ""; if (v != textValue) { textValue = v; onValueChanged.Invoke(v); } }
        }
        public bool isFocused { get; private set; }
        /// <summary>
        /// Focus is set at once here; Unity's input field takes focus on its next update.
        /// </summary>
        public void ActivateInputField() { isFocused = true; }
    }

    public class CanvasScaler : Behaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public ScaleMode uiScaleMode = ScaleMode.ConstantPixelSize;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
        public float scaleFactor = 1f;

        /// <summary>Canvas units to screen pixels (matching width and height by matchWidthOrHeight).</summary>
        internal float Scale
        {
            get
            {
                // ConstantPixelSize and ConstantPhysicalSize both return scaleFactor here; Unity
                // computes the physical mode from the screen's DPI. ScaleWithScreenSize always
                // blends width and height by matchWidthOrHeight, because Unity's Expand and Shrink
                // match modes have no counterpart in this stub.
                if (uiScaleMode != ScaleMode.ScaleWithScreenSize) return scaleFactor;
                float w = (float)Math.Log(Screen.width / referenceResolution.x, 2), h = (float)Math.Log(Screen.height / referenceResolution.y, 2);
                return Mathf.Pow(2f, w + (h - w) * matchWidthOrHeight);
            }
        }
    }
}

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text = "";
        public float fontSize = 36f;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public class SubmitEvent : UnityEngine.Events.UnityEvent<string> { }
        public class OnChangeEvent : UnityEngine.Events.UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public string textValue = "";
        public string text
        {
            get { return textValue; }
            set { string v = value ?? ""; if (v != textValue) { textValue = v; onValueChanged.Invoke(v); } }
        }
    }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEngine.Events.UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        public TMP_Text captionText;
        public int valueField;

        /// <summary>Setting the value it has raises no event, as in Unity.</summary>
        public int value
        {
            get { return valueField; }
            set
            {
                // With no options the value becomes 0, and that change can still raise the event;
                // Unity's dropdown leaves the value alone and raises nothing when it has no
                // options.
                int v = options.Count == 0 ? 0 : UnityEngine.Mathf.Clamp(value, 0, options.Count - 1);
                if (v == valueField) return;
                valueField = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }
        public void ClearOptions() { options.Clear(); valueField = 0; RefreshShownValue(); }
        public void AddOptions(List<string> names) { options.AddRange(names.Select(n => new OptionData(n))); RefreshShownValue(); }
        public void RefreshShownValue()
        {
            if (captionText != null) captionText.text = valueField < options.Count ? options[valueField].text : "";
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Sends pointer events: IPointerEnterHandler / IPointerExitHandler and clicks to the topmost
    /// enabled UI element under the pointer, OnMouseOver / OnMouseExit to the nearest enabled
    /// collider under it.
    /// </summary>
    public static class Pointer
    {
        static List<GameObject> hovered = new List<GameObject>();
        static GameObject mouseOver;

        static IEnumerable<Canvas> RootCanvases()
        {
            return Host.AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Canvas>())
                .Where(c => c != null && c.isRootCanvas).ToList();
        }

        internal static void PlaceCanvases()
        {
            foreach (Canvas c in RootCanvases()) c.Place();
        }

        /// <summary>The screen rectangle a UI element covers.</summary>
        public static Rect ScreenRect(RectTransform rt, Canvas root)
        {
            Vector2 size = rt.sizeDelta;
            Vector3[] corners =
            {
                rt.TransformPoint(new Vector3(-size.x * rt.pivot.x, -size.y * rt.pivot.y, 0)),
                rt.TransformPoint(new Vector3(size.x * (1 - rt.pivot.x), size.y * (1 - rt.pivot.y), 0)),
            };
            if (root.renderMode != RenderMode.ScreenSpaceOverlay && root.worldCamera != null)
                for (int i = 0; i < 2; i++) corners[i] = root.worldCamera.WorldToScreenPoint(corners[i]);
            float x0 = Math.Min(corners[0].x, corners[1].x), y0 = Math.Min(corners[0].y, corners[1].y);
            return new Rect(x0, y0, Math.Abs(corners[1].x - corners[0].x), Math.Abs(corners[1].y - corners[0].y));
        }

        static bool Contains(Rect r, Vector3 p) { return p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height; }

        /// <summary>The topmost drawn UI element under a screen point.</summary>
        public static GameObject UIUnder(Vector3 p)
        {
            GameObject top = null;
            var roots = RootCanvases().Where(c => c.enabled)
                .OrderBy(c => c.renderMode == RenderMode.ScreenSpaceOverlay ? 1 : 0).ThenBy(c => c.sortingOrder);
            foreach (Canvas root in roots)
                foreach (GameObject g in Drawn(root.transform))
                {
                    Graphic gr = g.GetComponent<Graphic>();
                    // The hit test uses the axis-aligned screen box spanned by two opposite
                    // corners, so a rotated element covers that box rather than its own rectangle;
                    // Unity's graphic raycaster tests the rotated rectangle itself.
                    if (gr != null && gr.enabled && gr.raycastTarget && g.transform is RectTransform
                        && Contains(ScreenRect((RectTransform)g.transform, root), p)) top = g;
                }
            return top;
        }

        static IEnumerable<GameObject> Drawn(Transform t)
        {
            if (!t.gameObject.activeInHierarchy) yield break;
            Canvas c = t.GetComponent<Canvas>();
            if (c != null && !c.enabled) yield break;
            yield return t.gameObject;
            foreach (Transform child in t.children.ToList())
                foreach (GameObject g in Drawn(child)) yield return g;
        }

        /// <summary>The nearest enabled collider under a screen point, seen by the main camera.</summary>
        public static GameObject ColliderUnder(Vector3 p)
        {
            Camera cam = Camera.main;
            if (cam == null) return null;
            GameObject best = null;
            float bestZ = float.MaxValue;
            foreach (GameObject g in Host.AllObjects())
            {
                Collider col = g.GetComponent<Collider>();
                if (col == null || !col.enabled || !g.activeInHierarchy) continue;
                Transform t = g.transform;
                Vector3 s = t.lossyScale;
                // A collider counts as hit when the pointer lies in the screen box of its
                // transform's lossy scale in the local XY plane, whatever the collider's shape or
                // mesh; Unity sends mouse events from a physics raycast against the collider
                // itself.
                Vector3 a = cam.WorldToScreenPoint(t.position + t.rotation * new Vector3(-s.x / 2, -s.y / 2, 0));
                Vector3 b = cam.WorldToScreenPoint(t.position + t.rotation * new Vector3(s.x / 2, s.y / 2, 0));
                Rect r = new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
                float z = cam.WorldToScreenPoint(t.position).z;
                if (z > 0 && z < bestZ && Contains(r, p)) { best = g; bestZ = z; }
            }
            return best;
        }

        internal static void Dispatch()
        {
            PlaceCanvases();
            Vector3 p = Input.mousePosition;
            GameObject top = UIUnder(p);
            List<GameObject> now = new List<GameObject>();
            for (Transform t = top == null ? null : top.transform; t != null; t = t.parent) now.Add(t.gameObject);
            PointerEventData data = new PointerEventData(EventSystem.current) { position = p };
            foreach (GameObject g in hovered.Where(g => g && !now.Contains(g)).ToList())
                foreach (IPointerExitHandler h in Handlers<IPointerExitHandler>(g)) Host.Guard(() => h.OnPointerExit(data));
            foreach (GameObject g in now.Where(g => !hovered.Contains(g)).ToList())
                foreach (IPointerEnterHandler h in Handlers<IPointerEnterHandler>(g)) Host.Guard(() => h.OnPointerEnter(data));
            hovered = now;

            GameObject over = ColliderUnder(p);
            if (mouseOver && over != mouseOver) Send(mouseOver, "OnMouseExit");
            if (over != null && over != mouseOver) Send(over, "OnMouseEnter");
            if (over != null) Send(over, "OnMouseOver");
            mouseOver = over;
        }

        static IEnumerable<T> Handlers<T>(GameObject g)
        {
            return g.components.OfType<T>().Where(h => !(h is Behaviour) || ((Behaviour)(object)h).enabled).ToList();
        }

        static void Send(GameObject g, string method)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) Host.Call(b, method);
        }

        /// <summary>A click at the pointer: the first Button or Toggle up from the topmost element.</summary>
        public static GameObject Click()
        {
            PlaceCanvases();
            GameObject top = UIUnder(Input.mousePosition);
            for (Transform t = top == null ? null : top.transform; t != null; t = t.parent)
            {
                Selectable s = t.GetComponent<Selectable>();
                if (s == null || !s.enabled || !s.interactable) continue;
                if (s is Button) Host.Guard(() => ((Button)s).onClick.Invoke());
                else if (s is Toggle) Host.Guard(() => ((Toggle)s).isOn = !((Toggle)s).isOn);
                else continue;
                return t.gameObject;
            }
            return top;
        }
    }
}
