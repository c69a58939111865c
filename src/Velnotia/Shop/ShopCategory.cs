namespace Velnotia.Shop
{
    /// <summary>Tabs of the shop; the name is also part of the "new items" storage key.</summary>
    public enum ShopCategory
    {
        Best,
        Money,
        Inbox
    }
}
