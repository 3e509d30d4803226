// Stand-in for Unity's purchasing module, a billing service: nothing here ever pays. A product
// reaches the game only when a test's own call hands one over.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }
}
