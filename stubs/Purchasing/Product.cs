// Stand-in for Unity IAP's Product: the item a purchase is about (the game's listeners do not read it).
namespace UnityEngine.Purchasing
{
    public class Product { }
}
