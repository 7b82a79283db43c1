// Plain stand-in for Unity's Input System package, written to run the game's scripts here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext
        {
        }

        readonly string binding;

        public InputAction(string name = null, string binding = null)
        {
            this.binding = binding;
        }

        public event Action<CallbackContext> performed;

        public void Enable()
        {
            if (!InputSystem.enabled.Contains(this))
                InputSystem.enabled.Add(this);
        }

        public void Disable()
        {
            InputSystem.enabled.Remove(this);
        }

        internal void Perform(string controlPath)
        {
            if (controlPath == binding)
                performed?.Invoke(default(CallbackContext));
        }
    }

    public static class InputSystem
    {
        internal static readonly List<InputAction> enabled = new List<InputAction>();
        static readonly Dictionary<string, Type> composites = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Registered under the type's name less "Composite".
        /// </summary>
        public static void RegisterBindingComposite<T>()
        {
            var name = typeof(T).Name;
            composites[name.EndsWith("Composite") ? name.Substring(0, name.Length - 9) : name] = typeof(T);
        }

        public static Type TryGetBindingComposite(string name)
        {
            return composites.TryGetValue(name, out var type) ? type : null;
        }

        /// <summary>
        /// Presses a control, such as "&lt;Keyboard&gt;/leftArrow": each enabled action bound to it is performed.
        /// </summary>
        public static void Press(string controlPath)
        {
            foreach (var action in enabled.ToList())
                action.Perform(controlPath);
        }
    }

    public abstract class InputBindingComposite<TValue> where TValue : struct
    {
        public abstract TValue ReadValue(ref InputBindingCompositeContext context);
    }

    /// <summary>
    /// The values of the controls bound to each part, by part number; a button gives a float.
    /// </summary>
    public struct InputBindingCompositeContext
    {
        readonly Dictionary<int, object[]> parts;

        public InputBindingCompositeContext(Dictionary<int, object[]> parts)
        {
            this.parts = parts;
        }

        object[] Part(int partNumber)
        {
            return parts.TryGetValue(partNumber, out var values) ? values : new object[0];
        }

        public bool ReadValueAsButton(int partNumber)
        {
            return Part(partNumber).Any(v => (float)v >= 0.5f);
        }

        public TValue ReadValue<TValue>(int partNumber) where TValue : struct
        {
            return ReadValue<TValue, Comparer<TValue>>(partNumber, Comparer<TValue>.Default);
        }

        /// <summary>
        /// The largest value by the comparer; a part with no control gives the default.
        /// </summary>
        public TValue ReadValue<TValue, TComparer>(int partNumber, TComparer comparer = default(TComparer))
            where TValue : struct where TComparer : IComparer<TValue>
        {
            return Part(partNumber).Cast<TValue>().DefaultIfEmpty().Aggregate((a, b) => comparer.Compare(b, a) > 0 ? b : a);
        }
    }
}

namespace UnityEngine.InputSystem.Layouts
{
    public class InputControlAttribute : Attribute
    {
        public string layout { get; set; }
    }
}

namespace UnityEngine.InputSystem.Utilities
{
    public struct Vector2MagnitudeComparer : IComparer<Vector2>
    {
        public int Compare(Vector2 x, Vector2 y)
        {
            return x.sqrMagnitude.CompareTo(y.sqrMagnitude);
        }
    }
}

namespace UnityEngine.InputSystem.Controls
{
    /// <summary>
    /// Named only so that a script's using line resolves; nothing uses it.
    /// </summary>
    public class ButtonControl
    {
    }
}
