// Stand-ins for TextMeshPro, DOTween and Rewired, which no registry serves: only the members that
// the project's sources call, doing that work through the Unity stand-in.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;
    }
}

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        class TweenRunner : MonoBehaviour { }

        static TweenRunner runner;

        /// <summary>
        /// Moves the camera to random points within strength of where it stood (on whole units
        /// when snapping) each frame for duration scaled seconds, then puts it back.
        /// </summary>
        public static void DOShakePosition(this Camera target, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            if (runner == null) runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            runner.StartCoroutine(Shake(target.transform, duration, strength, snapping));
        }

        static IEnumerator Shake(Transform t, float duration, float strength, bool snapping)
        {
            var start = t.position;
            for (float elapsed = 0; elapsed < duration; elapsed += Time.deltaTime)
            {
                var p = start + (Vector3)(UnityEngine.Random.insideUnitCircle * strength);
                t.position = snapping ? new Vector3(Round(p.x), Round(p.y), Round(p.z)) : p;
                yield return null;
            }
            t.position = start;
        }

        static float Round(float f) => (float)System.Math.Round(f);
    }
}

namespace Rewired
{
    public class Player
    {
        public readonly int id;

        internal Player(int id) { this.id = id; }
    }

    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();

        public class PlayerHelper
        {
            readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

            /// <summary>The one Player of that id, the same instance on each call.</summary>
            public Player GetPlayer(int playerId)
            {
                if (!byId.TryGetValue(playerId, out var player)) byId[playerId] = player = new Player(playerId);
                return player;
            }
        }
    }
}
