using System.Collections.Generic;

namespace PolyandCode.UI
{
    /// <summary>
    /// The characters of the game; whether each is unlocked comes from the saved data
    /// </summary>
    public class ShopInventory
    {
        static ShopInventory instance;

        static readonly string[] CHARACTERS = { "character_default", "character_knight", "character_robot", "character_pirate", "character_ninja" };

        public List<ShopItem> ShopItems = new List<ShopItem>();

        public static ShopInventory GetInstance()
        {
            if (instance == null)
            {
                instance = new ShopInventory();
            }

            return instance;
        }

        ShopInventory()
        {
            foreach (string productID in CHARACTERS)
            {
                ShopItem item = new ShopItem();
                item.ProductID = productID;
                ShopItems.Add(item);
            }
            Refresh(DataManagerNotification.LOADED);
            DataManager.GetInstance().DispatchEvent += Refresh;
        }

        void Refresh(DataManagerNotification notification)
        {
            if (notification == DataManagerNotification.LOADED)
            {
                foreach (ShopItem item in ShopItems)
                {
                    item.unlocked = DataManager.GetInstance().IsUnlocked(item.ProductID);
                }
            }
        }
    }
}
