using System;

namespace PolyandCode.UI
{
    /// <summary>
    /// The saved state of a shop item
    /// </summary>
    [Serializable]
    public class ShopMemento
    {
        public string productID;
        public bool unlocked;
    }
}
