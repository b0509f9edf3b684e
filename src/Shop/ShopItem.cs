namespace PolyandCode.UI
{
    /// <summary>
    /// A character of the shop
    /// </summary>
    public class ShopItem
    {
        public string ProductID;
        public bool unlocked;

        public ShopMemento GetMemento()
        {
            ShopMemento memento = new ShopMemento();
            memento.productID = ProductID;
            memento.unlocked = unlocked;
            return memento;
        }

        public override string ToString()
        {
            return ProductID + (unlocked ? " (unlocked)" : " (locked)");
        }
    }
}
