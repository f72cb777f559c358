// Stand-in for DOTween's plugin namespaces, which the game only imports.
namespace DG.Tweening.Plugins { internal static class PluginsPlaceholder { } }
namespace DG.Tweening.Plugins.Options { internal static class OptionsPlaceholder { } }
namespace DG.Tweening.Plugins.Core.PathCore { internal static class PathCorePlaceholder { } }
