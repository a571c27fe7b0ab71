using UnityEngine;

public class ScaleByVelocity2D : MonoBehaviour
{
    public enum Axis
    {
        X,
        Y
    }

    public float bias = 1;      // constant added to velocity
    public float strength = 0.05f;    // multiplier for velocity
    public Axis axis = Axis.Y;    // axis to use for velocity
    public Rigidbody2D rig = null;    // reference to rigidbody

    // we can force the rotation of our object to an identity quaternion so that
    // scaling is always along the world's x/y axis
    public bool keepAbsoluteRotationIdentity = true;

    Vector3 startScale;

    void Start()
    {
        // Captured once, so later outside changes to localScale are overwritten every frame.
        startScale = transform.localScale;
    }

    void Update()
    {
        if (keepAbsoluteRotationIdentity)
        {
            transform.rotation = Quaternion.identity;
        }

        // Abs gives the same stretch whichever way the body moves along the chosen axis; rig must
        // be assigned.
        float speed = Mathf.Abs(this.axis == Axis.X ? this.rig.velocity.x : this.rig.velocity.y);
        float stretch = speed * this.strength + this.bias;
        // The reciprocal keeps the product at 1, preserving area. Example: speed 10, strength
        // 0.05, bias 1 gives 1.5 and about 0.67. bias must stay above zero for a resting body.
        float squash = 1 / stretch;

        switch (this.axis)
        {
            case Axis.X:
                transform.localScale = new Vector3(stretch * startScale.x, squash * startScale.y, startScale.z);
                break;
            case Axis.Y:
                transform.localScale = new Vector3(squash * startScale.x, stretch * startScale.y, startScale.z);
                break;
        }
    }
}
