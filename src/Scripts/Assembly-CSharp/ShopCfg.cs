/*
 * Holds integer constants for shop code: page identifiers numbered 1 through 9 and three
 * gift-exchange states numbered 1 through 3. The class has no fields, methods or instances, only
 * compile-time constants.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Message;

namespace Config
{
    class ShopCfg
    {
        // shop page
        public const int ShopPage_Welcome = 1;
        public const int ShopPage_Gem = 2;
        public const int ShopPage_Box = 3;
        public const int ShopPage_Key = 4;
        public const int ShopPage_ExItem = 5;
        public const int ShopPage_Pet = 6;
        public const int ShopPage_Recommond = 7;
        public const int ShopPage_Exchange = 8;
        public const int ShopPage_Honor = 9;
        // exchange state
        public const int GiftExchange_StateConfirm = 1;
        public const int GiftExchange_StateWaiting = 2;
        public const int GiftExchange_StateSuccess = 3;
    }
}
