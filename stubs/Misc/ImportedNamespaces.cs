// Stand-in for namespaces the game only imports: PoolManager (PathologicalGames) and the DDebug debug library.
namespace PathologicalGames { internal static class PathologicalGamesPlaceholder { } }
namespace DDebug { internal static class DDebugPlaceholder { } }
namespace DDebugTestSystem.Core { internal static class DDebugTestSystemPlaceholder { } }
