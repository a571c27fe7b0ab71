/*
 * Shakes a camera's position for 0.3 s via DOTween's DOShakePosition.
 */
using UnityEngine;

using DG.Tweening;

public class TweenHelper
{
    public static void CameraShake2D(Camera cam, float strength = 1f)
    {
        cam.DOShakePosition(0.3f, strength, 20, 90, true);
    }
}
