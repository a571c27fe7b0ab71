// Stand-in for Unity's UI mesh building, pointer clicks and scene loading: only the members that
// the project's sources call. The host rebuilds graphics, clicks and sets the build's scene count.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect;
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color color;

        public static UIVertex simpleVert => new UIVertex { color = Color.white };
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get; } = new RectTransform();

        protected abstract void OnPopulateMesh(VertexHelper vh);

        /// <summary>What the canvas calls: fills a new mesh through OnPopulateMesh.</summary>
        public VertexHelper Rebuild()
        {
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            return vh;
        }
    }

    public class VertexHelper
    {
        public readonly List<UIVertex> vertices = new List<UIVertex>();
        /// <summary>Three vertex indices a triangle.</summary>
        public readonly List<int> triangles = new List<int>();

        public void Clear()
        {
            vertices.Clear();
            triangles.Clear();
        }

        public void AddVert(UIVertex v) => vertices.Add(v);

        public void AddTriangle(int a, int b, int c) => triangles.AddRange(new[] { a, b, c });
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>There are no scene files: loading makes the index the active scene and prints it.</summary>
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings = 1;
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= sceneCountInBuildSettings)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " is not in the build");
                return;
            }
            active = new Scene { buildIndex = sceneBuildIndex };
            System.Console.WriteLine("LoadScene " + sceneBuildIndex);
        }
    }
}
