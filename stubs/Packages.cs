// Stand-in for the packages the game's scripts use: UnityEvent, uGUI (Slider, Image, Button),
// the EventSystem, URP's Light2D, the Input System, TextMeshPro and DOTween, so the scripts run
// without Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Holds runtime listeners only; they are not serialized, so clones start without them.</summary>
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> _calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => _calls.Add(call);
        public void RemoveListener(UnityAction call) => _calls.Remove(call);
        public void Invoke() => _calls.ToList().ForEach(c => c());
    }

    [Serializable]
    public class UnityEvent<T0, T1>
    {
        [NonSerialized] private List<UnityAction<T0, T1>> _calls = new List<UnityAction<T0, T1>>();
        public void AddListener(UnityAction<T0, T1> call) => _calls.Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => _calls.Remove(call);
        public void Invoke(T0 arg0, T1 arg1) => _calls.ToList().ForEach(c => c(arg0, arg1));
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field here, with no minimum, maximum or change event. Unity's Slider.value
        /// clamps to the slider's range and fires onValueChanged.
        /// </summary>
        public float value;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    /// <summary>The pointer is over a UI object while the host's `hover` has one.</summary>
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; private set; }
        void OnEnable() => current = this;
        public bool IsPointerOverGameObject() => Host.pointerOver && Host.pointerOver.activeInHierarchy;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }

    /// <summary>Bound to "&lt;Keyboard&gt;/space", "&lt;Mouse&gt;/leftButton" or "&lt;Mouse&gt;/scroll/y" on the host's input.</summary>
    public class InputAction
    {
        static readonly List<InputAction> enabledActions = new List<InputAction>();
        readonly string _binding;
        public string name { get; }
        public event Action<CallbackContext> performed, canceled;

        public InputAction(string name = null, InputActionType type = default, string binding = null)
        {
            this.name = name;
            _binding = binding;
        }

        public void Enable()
        {
            if (!enabledActions.Contains(this)) enabledActions.Add(this);
        }

        public void Disable() => enabledActions.Remove(this);

        /// <summary>
        /// Only the scroll binding yields a value. Every other binding reads as default, where the
        /// Input System would give the control's actual value, such as 1 for a pressed button.
        /// </summary>
        public TValue ReadValue<TValue>() where TValue : struct =>
            enabledActions.Contains(this) && _binding == "<Mouse>/scroll/y" ? (TValue)(object)Host.scroll : default;

        internal static void Fire(bool mouseDown, bool mouseUp, bool space)
        {
            foreach (var a in enabledActions.ToArray())
            {
                bool down = a._binding == "<Keyboard>/space" ? space : a._binding == "<Mouse>/leftButton" && mouseDown;
                // For the space binding, up takes the same value as down, so one press runs
                // performed and then canceled in the same call. The Input System runs canceled
                // only when the key is released.
                bool up = a._binding == "<Keyboard>/space" ? space : a._binding == "<Mouse>/leftButton" && mouseUp;
                if (down) Host.Guard(() => a.performed?.Invoke(new CallbackContext()));
                if (up) Host.Guard(() => a.canceled?.Invoke(new CallbackContext()));
            }
        }

        public struct CallbackContext { }
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public class TextMeshPro : TMP_Text { }
    public class TextMeshProUGUI : TMP_Text { }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
    public enum RotateMode { Fast }

    /// <summary>A linear tween on scaled time; it reads its start value on its first step, as DOTween does.</summary>
    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool killed;

        internal void Complete()
        {
            (apply ??= begin())(1);
            killed = true;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(object target, float duration, Func<Action<float>> begin)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(null, duration, () =>
            {
                var start = getter();
                return k => setter(Vector3.Lerp(start, endValue, k));
            });
        }

        public static int KillAll(bool complete = false) => Kill(t => true, complete);

        internal static int Kill(Func<Tween, bool> which, bool complete)
        {
            var killed = tweens.Where(t => !t.killed && which(t)).ToList();
            foreach (var t in killed)
            {
                if (complete) Host.Guard(t.Complete);
                t.killed = true;
            }
            return killed.Count;
        }

        /// <summary>Steps every tween; one whose target is destroyed is killed.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.killed && t.target is UnityEngine.Object o && !o) t.killed = true;
                if (t.killed)
                {
                    tweens.Remove(t);
                    continue;
                }
                t.elapsed += deltaTime;
                // The progress passed on is elapsed / duration with no easing, so the motion is
                // linear. DOTween's default ease is OutQuad.
                if (t.elapsed < t.duration) Host.Guard(() => (t.apply ??= t.begin())(t.elapsed / t.duration));
                else Host.Guard(t.Complete);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(t => ReferenceEquals(t.target, target), complete);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(target, duration, () =>
            {
                var start = target.rotation.eulerAngles;
                var delta = endValue - start;
                delta = new Vector3(Shortest(delta.x), Shortest(delta.y), Shortest(delta.z));
                return k => target.rotation = Quaternion.Euler(start + delta * k);
            });
        }

        static float Shortest(float a) => ((a % 360) + 540) % 360 - 180;

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                var start = target.localScale;
                return k => target.localScale = Vector3.Lerp(start, endValue, k);
            });
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                var start = target.volume;
                return k => target.volume = Mathf.Lerp(start, endValue, k);
            });
        }

        public static Tweener DOFade(this UnityEngine.UI.Image target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                var start = target.color.a;
                return k => target.color = new Color(target.color.r, target.color.g, target.color.b, Mathf.Lerp(start, endValue, k));
            });
        }
    }
}
