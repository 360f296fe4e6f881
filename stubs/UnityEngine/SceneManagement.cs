// Stand-in for the Unity engine's scene access (UnityEngine.SceneManagement): the one running scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        // Every live root object, those kept with DontDestroyOnLoad included: there is only this scene.
        public GameObject[] GetRootGameObjects()
        {
            System.Collections.Generic.IList<GameObject> roots = Engine.rootObjects;
            GameObject[] result = new GameObject[roots.Count];
            roots.CopyTo(result, 0);
            return result;
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene();
        }
    }
}
