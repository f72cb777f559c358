// Stand-in for Odin Inspector's Sirenix.OdinInspector namespace, which the game only imports.
namespace Sirenix.OdinInspector { internal static class OdinInspectorPlaceholder { } }
