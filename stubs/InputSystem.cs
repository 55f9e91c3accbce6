// Stand-in for Unity's Input System package (UnityEngine.InputSystem): InputAction, InputValue.
namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public bool enabled { get; private set; }
        public void Enable() => enabled = true;
        public void Disable() => enabled = false;
    }

    /// <summary>What a pad's message carries: a stick's Vector2 or a button's pressed state.</summary>
    public class InputValue
    {
        readonly object value;
        public InputValue(object value) { this.value = value; }
        public T Get<T>() => (T)value;
        public bool isPressed => value is bool pressed && pressed;
    }
}
