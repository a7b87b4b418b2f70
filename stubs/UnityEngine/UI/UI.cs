// Stand-in for UnityEngine.UI: Button (onClick reaches only an interactable button of an active object),
// Image, Text, Slider, Outline; plus UnityEngine.Events and UnityEngine.EventSystems as src/ uses them.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        internal List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke()
        {
            foreach (var l in listeners.ToArray()) Engine.Guard(() => l());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        /// <summary>
        /// This stub raycasts nothing and returns the static Input.pointerOverUI flag, which
        /// Button.Click sets. Unity checks whether the pointer is over an EventSystem object.
        /// </summary>
        public bool IsPointerOverGameObject() => Input.pointerOverUI;
        public bool IsPointerOverGameObject(int pointerId) => Input.pointerOverUI;
    }

    public class PointerEventData { }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// The clone keeps every listener, even those added at run time. Unity's Instantiate copies
        /// only the serialized persistent listeners.
        /// </summary>
        internal override void AfterClone()
        {
            var copy = new ButtonClickedEvent();
            copy.listeners.AddRange(onClick.listeners);
            onClick = copy;
        }

        /// <summary>The host: the player's click, as a pointer on this UI element.</summary>
        public bool Click()
        {
            if (destroyed || !gameObject.activeInHierarchy || !enabled || !interactable) return false;
            Input.pointerOverUI = true;
            onClick.Invoke();
            return true;
        }
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// This is a plain field: unlike Unity's Slider, setting it does not clamp it to a range or
        /// raise onValueChanged.
        /// </summary>
        public float value;
    }

    public class Outline : Behaviour
    {
        public Color effectColor;
        public Vector2 effectDistance;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
        public int handle;
    }

    public class AsyncOperation { }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.RequestScene(sceneName);
            return new AsyncOperation();
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene, handle = Engine.ActiveSceneHandle };

        internal static void Clear() => sceneLoaded = null;

        internal static void RaiseLoaded(string name, int handle) =>
            Engine.Guard(() => sceneLoaded?.Invoke(new Scene { name = name, handle = handle }, LoadSceneMode.Single));
    }
}
