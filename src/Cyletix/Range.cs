/*
 * A serializable pair of floats, from and to, with no other logic.
 */
using System;

namespace Cyletix
    {
    [Serializable]
    public class Range
        {
        public float from;
        public float to;
        }
    }
