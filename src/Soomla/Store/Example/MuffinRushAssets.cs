namespace Soomla.Store.Example
{
    /// <summary>
    /// The store's catalogue: the full version, the one item that the app sells.
    /// </summary>
    public class MuffinRushAssets : IStoreAssets
    {
        public VirtualGood[] GetGoods()
        {
            return new VirtualGood[] { new VirtualGood { ItemId = "full" } };
        }
    }
}
