using System;
using UnityEngine;

namespace Cyletix
    {
    /// <summary>
    /// An AnimationCurve played over time: Update advances the elapsed time and Current reads the
    /// curve there.
    /// </summary>
    [Serializable]
    public class Curve
        {
        public AnimationCurve curve;
        float time;

        public float Current => curve.Evaluate(time);

        public void Update(float deltaTime)
            {
            time += deltaTime;
            }
        }
    }
