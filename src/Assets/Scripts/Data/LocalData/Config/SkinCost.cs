/*
 * Holds the item costs of a hero's three skins, four entries each, and returns one skin's list by
 * 1-based index.
 */
using UnityEngine;

namespace Config
{
    public class SkinCost
    {
        private const int CostMax = 4;
        public const int Skin_Index1 = 1;
        public const int Skin_Index2 = 2;
        public const int Skin_Index3 = 3;
        public int id;
        public Message.ItemUnit[] skin1 = new Message.ItemUnit[CostMax];
        public Message.ItemUnit[] skin2 = new Message.ItemUnit[CostMax];
        public Message.ItemUnit[] skin3 = new Message.ItemUnit[CostMax];

        public SkinCost() { }
        public void init(int ID, Message.ItemUnit[] Skin1, Message.ItemUnit[] Skin2, Message.ItemUnit[] Skin3)
        {
            this.id = ID;
            // CopyTo throws if a source array is longer than four; a shorter one leaves the
            // remaining slots at their default.
            Skin1.CopyTo(this.skin1, 0);
            Skin2.CopyTo(this.skin2, 0);
            Skin3.CopyTo(this.skin3, 0);
        }

        public Message.ItemUnit[] GetSkinItem(int index)
        {
            switch (index)
            {
                case Skin_Index1:
                    return this.skin1;
                case Skin_Index2:
                    return this.skin2;
                case Skin_Index3:
                    return this.skin3;
                // Any other index, including 0, falls back to skin 1.
                default:
                    return this.skin1;
            }
        }
    }
}
