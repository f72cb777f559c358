// Stand-in for Unity's UnityEngine.SceneManagement namespace, which the game only imports.
namespace UnityEngine.SceneManagement { internal static class SceneManagementPlaceholder { } }
