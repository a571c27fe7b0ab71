/*
 * Static helpers that turn the mouse position, or a given point or ray, into world positions,
 * colliders and components. The 2D path maps the screen to the world and overlaps a point or
 * circle. The 3D path casts a ray or sphere from the camera. The Find… methods then filter the
 * hits by GetComponent<T>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Cyletix.Extensions;

public static class MouseHelper
{
    public static Vector2 GetMouseWorldPosition2D(Camera cam)
    {
        Vector3 pos = Input.mousePosition;
        // Input.mousePosition has z = 0, so the point is taken on the camera plane. The conversion
        // to Vector2 then drops z.
        Vector2 result = cam.ScreenToWorldPoint(pos);
        return result;
    }

    public static Collider2D[] FindCollider2DAtPosition(Vector2 worldPosition, float radius = 0f)
    {
        // A radius of exactly 0 tests a single point. Any other value overlaps a circle of that
        // radius.
        return radius == 0 ?
                                Physics2D.OverlapPointAll(worldPosition) :
                                Physics2D.OverlapCircleAll(worldPosition, radius);
    }

    public static T FindAtPosition2D<T>(Vector2 worldPosition, float radius = 0f, bool shouldFindNearest = true) where T : Component
    {
        var array = FindCollider2DAtPosition(worldPosition, radius);
        // The nearest match is found by comparing squared distances. These rank in the same order
        // as real distances but need no square root.
        float minDistance = float.PositiveInfinity;
        T result = null;

        if (array.Length > 0)
        {
            foreach (var c in array)
            {
                var comp = c.gameObject.GetComponent<T>();
                if (comp != null)
                {
                    if (!shouldFindNearest)
                    {
                        // With nearest-search off, the first match in overlap order is returned.
                        // Null is returned when nothing has a T.
                        return comp;
                    }

                    // Distance is measured to the component's transform position, not to the
                    // collider surface.
                    float distance = (comp.transform.position - (Vector3)worldPosition).sqrMagnitude;
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        result = comp;
                    }
                }
            }
        }

        return result;
    }

    public static List<T> FindAllAtPosition2D<T>(Vector2 worldPosition, float radius = 0f) where T : Component
    {
        var array = FindCollider2DAtPosition(worldPosition, radius);
        var result = new List<T>();

        if (array.Length > 0)
        {
            foreach (var c in array)
            {
                // Several colliders on one object each add the same component, so the list can
                // hold duplicates.
                var comp = c.gameObject.GetComponent<T>();
                if (comp != null)
                {
                    result.Add(comp);
                }
            }
        }
        return result;
    }

    public static Collider2D[] FindCollider2DUnderMouse(Camera cam)
    {
        // Always uses a point test with radius 0.
        return FindCollider2DAtPosition(GetMouseWorldPosition2D(cam));
    }

    public static T FindUnderMouse2D<T>(Camera cam, float radius = 0f) where T : Component
    {
        // Always asks for the nearest match.
        return FindAtPosition2D<T>(GetMouseWorldPosition2D(cam), radius);
    }

    public static List<T> FindAllUnderMouse2D<T>(Camera cam, float radius = 0f) where T : Component
    {
        return FindAllAtPosition2D<T>(GetMouseWorldPosition2D(cam), radius);
    }

    public static Vector3 GetMouseWorldPosition(Camera cam, float distance)
    {
        Vector3 pos = Input.mousePosition;
        // The z value is the distance in front of the camera where the screen point is placed.
        pos.z = distance;
        return cam.ScreenToWorldPoint(pos);
    }

    public static Ray GetMouseRay(Camera cam)
    {
        return cam.ScreenPointToRay(Input.mousePosition);
    }

    public static Collider FindColliderUnderMouse(LayerMask layerMask, float maxDistance = float.PositiveInfinity, Camera cam = null)
    {
        // Camera.main is the default when no camera is given.
        if (cam == null) cam = Camera.main;
        RaycastHit hit;
        var ray = GetMouseRay(cam);
        // The bool result is ignored. When nothing is hit, hit stays default and its collider is
        // null.
        Physics.Raycast(ray, out hit, maxDistance, layerMask);
        return hit.collider;
    }

    public static Collider FindColliderUnderMouse(float maxDistance = float.PositiveInfinity, Camera cam = null)
    {
        // ~0 sets every bit, so every layer is included.
        return FindColliderUnderMouse(~0, maxDistance, cam);
    }

    public static Collider[] FindColliderAtRay(Ray ray, float radius = 0f, float maxDistance = float.PositiveInfinity)
    {
        // Like the 2D case, a zero radius casts a thin ray, and any other value casts a sphere of
        // that radius.
        var array = radius == 0 ? 
                                Physics.RaycastAll(ray, maxDistance) : 
                                Physics.SphereCastAll(ray, radius, maxDistance);
        // Maps each RaycastHit to its collider, keeping the hit order.
        return array.Map((h) => (h.collider));
    }

    public static List<T> FindAllAtRay<T>(Ray ray, ref List<T> result, float maxDistance = float.PositiveInfinity, float radius = 0f) where T : Component
    {
        // The caller's list is reused and cleared, so no new list is allocated per call. The same
        // list is also returned.
        if (result == null) result = new List<T>();
        else result.Clear();

        var array = FindColliderAtRay(ray, radius, maxDistance);
        if (array.Length > 0)
        {
            foreach (var c in array)
            {
                var comp = c.gameObject.GetComponent<T>();
                if (comp != null)
                {
                    result.Add(comp);
                }
            }
        }

        // The collected matches are returned in the reverse of the order they were added.
        result.Reverse();
        return result;
    }

    public static List<T> FindAllUnderMouse<T>(Camera cam, ref List<T> result, float maxDistance = float.PositiveInfinity, float radius = 0f) where T : Component
    {
        return FindAllAtRay(GetMouseRay(cam), ref result, maxDistance, radius);
    }
}
