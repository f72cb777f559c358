// Stand-in for Unity's SceneManager (the game only imports the namespace): one scene; loading another
// destroys every root object not kept by DontDestroyOnLoad.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Debug.Log("SceneManager.LoadScene " + sceneName);
            foreach (GameObject go in World.AllSceneObjects())
                if (go && go.transform.parent == null && !Object.persistent.Contains(go)) Object.DestroyImmediate(go);
        }
    }
}
