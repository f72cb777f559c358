// Stand-in for Unity IAP's Product and its definition (the store product id).
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductDefinition definition;
    }

    public class ProductDefinition
    {
        public string id;
    }
}
