using UnityEngine;

public class JoystickMovement : MonoBehaviour
{
    public float moveSpeed;

    private CharacterController characterController;
    private Joystick joystick;

    private void Awake()
    {
        characterController = GetComponent<CharacterController>();
    }

    public void SetCharController(bool isActive)
    {
        characterController.enabled = isActive;
    }

    /// <summary>
    /// The scene's joystick input on the ground plane: horizontal on x, vertical on z.
    /// </summary>
    public Vector3 GetMovement()
    {
        if (joystick == null)
            joystick = FindObjectOfType<Joystick>();
        return new Vector3(joystick.Horizontal, 0, joystick.Vertical);
    }

    public void Move(Vector3 moveDirection)
    {
        // SimpleMove applies gravity itself and ignores the y speed. The direction's length times
        // moveSpeed gives units per second.
        characterController.SimpleMove(moveDirection * moveSpeed);
    }
}
