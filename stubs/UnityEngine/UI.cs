// Stand-in for Unity's UI controls, UnityEvents and scene manager.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public Color color = Color.white;
        public float fillAmount { get { return fill; } set { fill = value < 0f ? 0f : value > 1f ? 1f : value; } }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        // A tap reaches onClick only while the button is shown and interactable.
        public bool Tap()
        {
            if (!gameObject.activeInHierarchy || !interactable) return false;
            Engine.Safe(onClick.Invoke);
            return true;
        }
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// A bare field: unlike Unity's Slider, setting it neither clamps to the slider's range nor
        /// raises a value-changed event.
        /// </summary>
        public float value;
    }

    public class Toggle : Behaviour
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }

        public void Tap()
        {
            if (gameObject.activeInHierarchy) Engine.Safe(() => isOn = !isOn);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene that the host registered under this name replaces the current one at the start
        // of the next frame.
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}
