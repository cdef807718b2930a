    /// <summary>
    /// Two wish kinds, WishDamage and WishFly, with default values 0 and 1.
    /// </summary>
    public enum WishListType
    {
        WishDamage,
        WishFly
    }
