/*
 * Moves a character each frame from CnControls virtual axes. The horizontal and vertical axes form
 * a flat direction, the object turns to face it, and gravity is added before
 * CharacterController.Move.
 */
using UnityEngine;
using CnControls;

[RequireComponent(typeof (CharacterController))]
public class ThidPersonExampleController : MonoBehaviour
{
    private Transform _transform;
    private CharacterController _characterController;
    public float MovementSpeed = 10f;

    private void OnEnable()
    {
        _characterController = GetComponent <CharacterController>();
        _transform = GetComponent <Transform>();
    }

    public void Update()
    {
        Vector3 movement = new Vector3(CnInputManager.GetAxis("Horizontal"), 0f, CnInputManager.GetAxis("Vertical"));
        Vector3 velocity = Vector3.zero;

        // The threshold skips near-zero stick input, so the facing is never set from a zero
        // vector.
        if (movement.sqrMagnitude > 0.001f)
        {
            velocity = movement;
            velocity.y = 0;
            // Normalizing gives every direction the same length, so input (1, 0, 1) becomes about
            // (0.71, 0, 0.71).
            velocity.Normalize();
            _transform.forward = velocity;
        }


        // Gravity is added as a fixed velocity each frame and not accumulated, so the fall speed
        // stays constant.
        velocity += Physics.gravity;
        _characterController.Move(velocity * Time.deltaTime);
    }
}
