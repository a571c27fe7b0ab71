using UnityEngine;

namespace Cyletix.Extensions
    {
    public static class VectorExtensions
        {
        /// <summary>
        /// Drops z and keeps x and y, e.g. (1, 2, 3) gives (1, 2).
        /// </summary>
        public static Vector2 xy(this Vector3 v)
            {
            return new Vector2(v.x, v.y);
            }

        public static Vector2 yz(this Vector3 v)
            {
            return new Vector2(v.y, v.z);
            }
        /// <summary>
        /// Drops y and keeps x and z, e.g. (1, 2, 3) gives (1, 3).
        /// </summary>
        public static Vector2 xz(this Vector3 v)
            {
            return new Vector2(v.x, v.z);
            }

        #region Clamps
        /// <summary>
        /// Clamps each component of the value between min and max.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static Vector3 Clamp(this Vector3 value, float min, float max)
            {
            // The same min and max apply to every axis, e.g. (-5, 0.5, 9) clamped to 0..1 gives
            // (0, 0.5, 1).
            return new Vector3(
            Mathf.Clamp(value.x, min, max),
            Mathf.Clamp(value.y, min, max),
            Mathf.Clamp(value.z, min, max)
            );
            }

        public static Vector3 Clamp(this Vector3 value, Vector3 min, Vector3 max)
            {
            return new Vector3(
            Mathf.Clamp(value.x, min.x, max.x),
            Mathf.Clamp(value.y, min.y, max.y),
            Mathf.Clamp(value.z, min.z, max.z)
            );
            }

        public static Vector3 ClampMagnitude(this Vector3 value, float min, float max)
            {
            // Direction is kept and only the length is clamped, e.g. (3, 4, 0) with 0..2 gives
            // (1.2, 1.6, 0). A zero vector normalizes to zero, so it stays zero even when min is
            // above zero.
            var vectorNormalized = value.normalized;
            var vectorMagnitude = value.magnitude;

            return vectorNormalized * Mathf.Clamp(vectorMagnitude, min, max);
            }

        public static Vector2 Clamp(this Vector2 value, float min, float max)
            {
            return new Vector2(
            Mathf.Clamp(value.x, min, max),
            Mathf.Clamp(value.y, min, max)
            );
            }

        public static Vector2 ClampMagnitude(this Vector2 value, float min, float max)
            {
            var vectorNormalized = value.normalized;
            var vectorMagnitude = value.magnitude;

            return vectorNormalized * Mathf.Clamp(vectorMagnitude, min, max);
            }
        #endregion
        /// <summary>
        /// Return the  projection the vector on the direction.
        /// </summary>
        /// <param name="v"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        public static Vector3 GetOnDirection(this Vector3 v, Vector3 direction)
            {
            // This is only the true projection when direction is unit length, because the result
            // scales by the square of its length. For example, v (2, 3, 0) on (0, 2, 0) gives (0,
            // 12, 0), not (0, 3, 0).
            return Vector3.Dot(v, direction) * direction;
            }

        /// <summary>
        /// Return the  projection the vector on the direction.
        /// </summary>
        /// <param name="v"></param>
        /// <param name="direction"></param>
        /// <returns></returns>
        public static Vector2 GetOnDirection(this Vector2 v, Vector2 direction)
            {
            return Vector2.Dot(v, direction) * direction;
            }

        /// <summary>
        /// Setting x value of the vector.
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public static Vector3 GetSetX(this Vector3 vector, float newValue)
            {
            // Vector3 is a struct passed by value, so the caller's vector is left unchanged. Use
            // the returned copy.
            vector.x = newValue;
            return vector;
            }

        /// <summary>
        /// Setting y value of the vector.
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public static Vector3 GetSetY(this Vector3 vector, float newValue)
            {
            vector.y = newValue;
            return vector;
            }
        /// <summary>
        /// Setting z value of the vector.
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public static Vector3 GetSetZ(this Vector3 vector, float newValue)
            {
            vector.z = newValue;
            return vector;
            }

        /// <summary>
        /// Setting x value of the vector.
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public static Vector2 GetSetX(this Vector2 vector, float newValue)
            {
            vector.x = newValue;
            return vector;
            }

        /// <summary>
        /// Setting y value of the vector.
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public static Vector2 GetSetY(this Vector2 vector, float newValue)
            {
            vector.y = newValue;
            return vector;
            }
        /// <summary>
        /// Add from x value of the vector.
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="addValue"></param>
        /// <returns></returns>
        public static Vector3 GetAddX(this Vector3 vector, float addValue)
            {
            // This works on a copy as well, so the caller must store the result, e.g. pos =
            // pos.GetAddX(1).
            vector.x += addValue;
            return vector;
            }

        /// <summary>
        /// Add from y value of the vector.
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="addValue"></param>
        /// <returns></returns>
        public static Vector3 GetAddY(this Vector3 vector, float addValue)
            {
            vector.y += addValue;
            return vector;
            }
        /// <summary>
        /// Add from z value of the vector.
        /// </summary>
        /// <param name="vector"></param>
        /// <param name="addValue"></param>
        /// <returns></returns>
        public static Vector3 GetAddZ(this Vector3 vector, float addValue)
            {
            vector.z += addValue;
            return vector;
            }
        }
    }
