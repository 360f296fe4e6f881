// Stand-in for the Unity engine's scene access (UnityEngine.SceneManagement): the one running scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        // Every live root object: there is only this scene.
        public GameObject[] GetRootGameObjects()
        {
            return Engine.rootObjects.ToArray();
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
