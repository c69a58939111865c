namespace Velnotia.Shop
{
    /// <summary>Tabs of the shop: one per store group, and the inbox; the name is also part of the "new items" storage key.</summary>
    public enum ShopCategory
    {
        Best,
        Building,
        Food,
        Equipment,
        Experience,
        Weapon,
        Cloth,
        Money,
        Inbox
    }
}
