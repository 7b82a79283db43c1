using UnityEngine.InputSystem;

/// <summary>
/// La classe qu'Unity genere depuis les actions d'entree du jeu : la carte Player et ses quatre
/// glissements, lies aux fleches du clavier.
/// </summary>
public class GameInput
{
    public PlayerActions Player { get; } = new PlayerActions();

    public class PlayerActions
    {
        public InputAction SwipeLeft { get; } = new InputAction("SwipeLeft", binding: "<Keyboard>/leftArrow");
        public InputAction SwipeRight { get; } = new InputAction("SwipeRight", binding: "<Keyboard>/rightArrow");
        public InputAction SwipeUp { get; } = new InputAction("SwipeUp", binding: "<Keyboard>/upArrow");
        public InputAction SwipeDown { get; } = new InputAction("SwipeDown", binding: "<Keyboard>/downArrow");

        public void Enable()
        {
            SwipeLeft.Enable();
            SwipeRight.Enable();
            SwipeUp.Enable();
            SwipeDown.Enable();
        }

        public void Disable()
        {
            SwipeLeft.Disable();
            SwipeRight.Disable();
            SwipeUp.Disable();
            SwipeDown.Disable();
        }
    }
}
