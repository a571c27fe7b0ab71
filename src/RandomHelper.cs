/*
 * Static random helpers built on UnityEngine.Random cover chance checks, picks from arrays, and
 * points in boxes and circles, and an in-place shuffle is driven by System.Random.
 */
using UnityEngine;

using System.Collections.Generic;


public static class RandomHelper
{
    /// <summary>
    /// Random.value lies in 0 to 1, so a rate of 0 or below never passes and a rate above 1 always
    /// does.
    /// </summary>
    public static bool GetRandomRateResult(float rate)
    {
        return UnityEngine.Random.value < rate;
    }

    /// <summary>
    /// Empty input returns default before any exclusion; each exclude removes only the first equal
    /// element, via List.Remove.
    /// </summary>
    public static T RandomChoose<T>(T[] array, T[] excludes = null)
    {
        if (array.Length == 0)
            return default;

        if (excludes != null)
        {
            List<T> l = new List<T>(array);
            foreach (var e in excludes) {
                l.Remove(e);
            }

            array = l.ToArray();
        }

        int i = UnityEngine.Random.Range(0, array.Length);

        return array[i];
    }

    public static T RandomChoose<T>(T[] array, T exclude)
    {
        if (array.Length == 0)
            return default;

        // For a value-type T this check is always true, so removal always runs.
        if (exclude != null)
        {
            List<T> l = new List<T>(array);
            l.Remove(exclude);

            array = l.ToArray();
        }

        int i = UnityEngine.Random.Range(0, array.Length);


        return array[i];
    }
    /// <summary>
    /// Each axis is uniform in -radius to radius, so points fill a cube, not a sphere.
    /// </summary>
    public static Vector3 Vector3(float radius)
    {
        
        return new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * radius;
    }

    public static Vector3 Vector3(float x, float y, float z)
    {
        return new Vector3(UnityEngine.Random.Range(-1f, 1f) * x, UnityEngine.Random.Range(-1f, 1f) * y, UnityEngine.Random.Range(-1f, 1f) * z );
    }

    public static Vector3 Vector3(Vector3 radius)
    {
        
        return UnityEngine.Vector3.Scale(new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)),radius);
    }

    public static float RangeFromVector2(Vector2 v)
    {
        return Random.Range(v.x, v.y);
    }
    public static float Range(Cyletix.Range v)
    {
        return Random.Range(v.from, v.to);
    }

    /// <summary>
    /// Half the size gives the extents, so the point lands anywhere inside the box.
    /// </summary>
    public static Vector3 RandomPositionInBounds(Bounds bounds)
    {
        return bounds.center + Vector3(bounds.size / 2);
    }

    public static Vector2 RandomPositionInCircle(Vector2 center, float radius)
    {
        return Random.insideUnitCircle * radius + center;
    }

    public static Vector2 RandomPositionInCircle(Vector2 center, float radius, AnimationCurve curve)
    {
        // The curve maps a uniform sample to a fraction of radius, which shapes how far points
        // fall from the center.
        var length = curve.Evaluate(Random.value) * radius;
        var angle = Random.value * 2 * Mathf.PI;
        return new Vector2(length * Mathf.Cos(angle), length * Mathf.Sin(angle)) + center;
    }

    public static void Shuffle<T>(System.Random rng, T[] array)
    {
        int n = array.Length;
        while (n > 1) 
        {
            // Fisher–Yates: k is drawn before n drops, so it spans 0 to the new n; length 3 swaps
            // index 2 with 0–2, then index 1 with 0–1.
            int k = rng.Next(n--);
            T temp = array[n];
            array[n] = array[k];
            array[k] = temp;
        }
    }

    public static void Shuffle<T>(this T[] array)
    {
        Shuffle<T>(new System.Random(), array);
    }
}
