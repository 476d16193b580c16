/*
 * Three shop kinds: Commodities, Advanced and Cosmetics, with Commodities as default.
 */
namespace Shop
{
    public enum ShopType
    {
        Commodities,
        Advanced,
        Cosmetics
    }
}
