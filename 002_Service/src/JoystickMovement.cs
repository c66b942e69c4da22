using UnityEngine;

public class JoystickMovement : MonoBehaviour
{
    public float moveSpeed;

    private CharacterController characterController;

    private void Awake()
    {
        characterController = GetComponent<CharacterController>();
    }

    public void SetCharController(bool isActive)
    {
        characterController.enabled = isActive;
    }

    public void Move(Vector3 moveDirection)
    {
        // SimpleMove applies gravity itself and ignores the y speed. The direction's length times
        // moveSpeed gives units per second.
        characterController.SimpleMove(moveDirection * moveSpeed);
    }
}
