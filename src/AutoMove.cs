/*
 * Moves the object at a constant speed along a fixed local direction that turns with its rotation.
 * The speed is picked once in Start from speedRange. When useRigidbody is set, Start gives an
 * attached Rigidbody, or else a Rigidbody2D, that velocity once. Otherwise Update moves the
 * transform every frame.
 */
using UnityEngine;
using Cyletix;

/// <summary>
/// Moves the gameObject along its local direction (forward by default)
/// </summary>
public class AutoMove : MonoBehaviour {
    public Vector3 localDirection = Vector3.forward;
    public Vector3 Direction {
        // This is worked out again on each read, so turning the object steers the movement while
        // Update drives it.
        get => transform.rotation * localDirection;
    }
    public Vector2 speedRange = new Vector2(0.1f, 0.3f);
    public bool useRigidbody = false;
    Rigidbody rig;
    Rigidbody2D rig2d;
    float currentSpeed;

    void Start() {
        currentSpeed = RandomHelper.RangeFromVector2(speedRange);
        // Normalising makes currentSpeed the actual distance per second, whatever length
        // localDirection was given.
        localDirection = localDirection.normalized;

        if (useRigidbody) {
            rig = GetComponent<Rigidbody>();
            rig2d = GetComponent<Rigidbody2D>();

            if (rig) {
                rig.velocity = Direction * currentSpeed;
            }
            else if (rig2d) {
                // The Vector3 turns into a Vector2 here, so any z part of the direction is lost.
                rig2d.velocity = Direction * currentSpeed;
            }
        }
    }

    void Update() {
        // When useRigidbody is set but neither body is found, nothing ever moves the object.
        if (!useRigidbody) {
            transform.position += Direction * (currentSpeed * Time.deltaTime);
        }
    }
}
