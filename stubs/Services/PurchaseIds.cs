// Stand-in for the billing service's product list: store product codes and their ids.
public static class PurchaseIds
{
    public enum codes
    {
        hardCoins10,
        hardCoins50,
        hardCoins200,
        tickets10
    }

    public class Product
    {
        public codes code;
        public string id;
    }

    public static readonly Product[] products =
    {
        new Product { code = codes.hardCoins10, id = "soccergold1" },
        new Product { code = codes.hardCoins50, id = "soccergold2" },
        new Product { code = codes.hardCoins200, id = "soccergold3" },
        new Product { code = codes.tickets10, id = "tickets" }
    };

    public static Product GetProductByCode(codes code)
    {
        return System.Array.Find(products, p => p.code == code);
    }
}
