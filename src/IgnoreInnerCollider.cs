/*
 * Stops every pair of listed 2D colliders from colliding with each other. The list can be filled
 * from the children in Start, and the pairs are set again each time the component is re-enabled.
 * isIgnoredCollider lets other code ask whether a collider is in the set.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class IgnoreInnerCollider : MonoBehaviour {
    public Collider2D[] colliders;
    public bool autoCollectColliderOnStart = true;
    bool hasStarted = false;

    void Start() {
        if (autoCollectColliderOnStart) {
            colliders = GetComponentsInChildren<Collider2D>();
        }

        IgnoreInnerCollision();
        hasStarted = true;
    }

    void OnEnable() {
        // OnEnable runs before Start on the first enable, before the colliders are collected, so
        // it waits for Start.
        if (!hasStarted) return;
        IgnoreInnerCollision();
    }

    void IgnoreInnerCollision() {
        // Each unordered pair is visited once. Three colliders give (0,1), (0,2) and (1,2). An
        // empty array skips both loops.
        for (var i = 0; i < colliders.Length - 1; i++) {
            for (var j = i + 1; j < colliders.Length; j++) {
                Physics2D.IgnoreCollision(colliders[i], colliders[j]);
            }
        }
    }

    public bool isIgnoredCollider(Collider2D c) {
        if (c == null)
            return false;

        return colliders.Contains(c);
    }
}
