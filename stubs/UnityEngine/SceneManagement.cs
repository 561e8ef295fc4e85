// Stand-in for Unity's scene manager and event system: scenes are built by the host's builders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static readonly List<System.Action> builders = new List<System.Action>();
        static int active, pending = -1;

        public static int sceneCountInBuildSettings => builders.Count;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void Load()
        {
            if (pending < 0)
            {
                return;
            }
            Engine.objects.Where(o => o.transform.parent == null && !o.kept).ToList().ForEach(Object.Destroy);
            active = pending;
            pending = -1;
            Debug.Log("scene " + active);
            builders[active]();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current => FindObjectOfType<EventSystem>();

        /// <summary>
        /// Always false here, whereas Unity's EventSystem reports whether that pointer is over a UI
        /// object.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
