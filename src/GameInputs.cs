using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions, as the Input System generates them from the input actions asset.
/// </summary>
public class GameInputs
{
    public MapActions Map { get; } = new MapActions();

    public void Enable()
    {
        Map.SwapTime.Enable();
        Map.Move.Enable();
        Map.Zoom.Enable();
    }

    public void Disable()
    {
        Map.SwapTime.Disable();
        Map.Move.Disable();
        Map.Zoom.Disable();
    }

    public class MapActions
    {
        public InputAction SwapTime { get; } = new InputAction("SwapTime", InputActionType.Button, "<Keyboard>/space");
        public InputAction Move { get; } = new InputAction("Move", InputActionType.Button, "<Mouse>/leftButton");
        public InputAction Zoom { get; } = new InputAction("Zoom", InputActionType.Value, "<Mouse>/scroll/y");
    }
}
