// Stand-in for EasyMobile: a store product of the catalogue, known by its name.
namespace EasyMobile
{
    public class IAPProduct
    {
        public string Name { get; private set; }

        public IAPProduct(string name)
        {
            Name = name;
        }
    }
}
