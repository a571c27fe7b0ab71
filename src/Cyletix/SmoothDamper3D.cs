using System;
using UnityEngine;

namespace Cyletix
    {
    /// <summary>
    /// Moves a position toward target as a critically damped spring that settles in about
    /// smoothTime, keeping its velocity between calls.
    /// </summary>
    [Serializable]
    public class SmoothDamper3D
        {
        public Vector3 target;
        public float smoothTime;
        Vector3 velocity;

        public SmoothDamper3D(float smoothTime)
            {
            this.smoothTime = smoothTime;
            }

        public Vector3 Update(Vector3 current)
            {
            // Solved exactly over the step: with omega = 2 / smoothTime, the offset from target
            // follows (offset + (velocity + omega * offset) * t) * e^(-omega * t).
            float omega = 2f / smoothTime;
            float deltaTime = Time.deltaTime;
            float decay = (float)Math.Exp(-omega * deltaTime);
            Vector3 offset = current - target;
            Vector3 drift = (velocity + offset * omega) * deltaTime;
            velocity = (velocity - drift * omega) * decay;
            return target + (offset + drift) * decay;
            }
        }
    }
