// Stand-in for the Battlehub.RTEditor property editors that the game's config attributes name in typeof().
namespace Battlehub.RTEditor
{
    public class ListNEditor { }
    public class ObjSelectEditor { }
}
