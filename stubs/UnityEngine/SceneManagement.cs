// Engine stand-in (UnityEngine.SceneManagement): LoadScene records the scene asked for; at the end of the frame
// it destroys what is not kept, makes the scene the active one and runs the builder the host registered for it.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_Name;

        internal Scene(string name) { m_Name = name; }

        public string name { get { return m_Name; } }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }

        // One scene is loaded at a time, so the first is the active one.
        public static Scene GetSceneAt(int index) { return new Scene(Engine.activeScene); }
    }
}
