/*
 * Scales the object from zero by an animated factor: the original scale is kept and multiplied by
 * curve.Current every frame.
 */
using UnityEngine;
using Cyletix;

public class AutoScale : MonoBehaviour {
    private Vector3 baseScale;
    public Curve curve;

    void Awake() {
        baseScale = transform.localScale;
        // Starting at zero hides the object until the first Update applies the curve.
        transform.localScale = Vector3.zero;
    }

    void Update() {
        curve.Update(Time.deltaTime);
        transform.localScale = baseScale * curve.Current;
    }
}
