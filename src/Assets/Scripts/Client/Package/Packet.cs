/*
 * Decodes the client's incoming server messages, one static handler per message type, into typed
 * values for the matching method on Client. Each handler takes the raw payload and a shared read
 * position passed by reference, and calls the Read_* helpers in a fixed order. Every read starts
 * where the previous one left pos, so the order of reads is the wire layout itself. List fields
 * arrive as a 16-bit count followed by that many elements, one list after another. After the last
 * read, each handler passes everything, in the same order, to the Client method with its own name
 * minus the "On" prefix.
 */
using System.Net.Sockets;

namespace Message
{
    partial class ClientHandle : BaseHandle
    {
        /// <summary>
        /// Reads eighteen length-prefixed lists in a fixed order: ints and strings, fifteen of them
        /// then three more. Each list has its own count, read separately, and none is compared to
        /// another, so the lists reach Client.heroCfgInit at whatever lengths the payload gives.
        /// Inserting, removing or reordering a block here moves every later read off its field,
        /// unless the sender changes the same way.
        /// </summary>
        private static void OnheroCfgInit(byte[] buffer, ref int pos)
        {
            // The count is a short, so a list can hold at most 32767 entries. A count of 0 gives
            // an empty array and skips the loop. A negative count makes the array allocation throw
            // OverflowException before any element is read.
            short _heroCount = Read_Int16(buffer, ref pos);
            int[] _heroCfgID = new int[_heroCount];
            for (int j = 0; j < (int)_heroCount; j++)
            {
                // Example: a count of 3 allocates int[3] and makes three Read_Int32 calls, each
                // advancing pos, before the next count is read.
                _heroCfgID[j] = Read_Int32(buffer, ref pos);
            }
            // The second list holds strings read with Read_String, so how far pos moves per
            // element depends on that helper, not on a fixed width.
            short _heroCountName = Read_Int16(buffer, ref pos);
            string[] _name = new string[_heroCountName];
            for (int j = 0; j < (int)_heroCountName; j++)
            {
                _name[j] = Read_String(buffer, ref pos);
            }
            short _heroCountIntellect = Read_Int16(buffer, ref pos);
            int[] _intellect = new int[_heroCountIntellect];
            for (int j = 0; j < (int)_heroCountIntellect; j++)
            {
                _intellect[j] = Read_Int32(buffer, ref pos);
            }
            // Agility, strength and the three increment lists repeat the same int pattern. Only
            // the order of the blocks tells them apart on the wire.
            short _heroCountAgility = Read_Int16(buffer, ref pos);
            int[] _agility = new int[_heroCountAgility];
            for (int j = 0; j < (int)_heroCountAgility; j++)
            {
                _agility[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountStrength = Read_Int16(buffer, ref pos);
            int[] _strength = new int[_heroCountStrength];
            for (int j = 0; j < (int)_heroCountStrength; j++)
            {
                _strength[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountIncIntellect = Read_Int16(buffer, ref pos);
            int[] _incIntellect = new int[_heroCountIncIntellect];
            for (int j = 0; j < (int)_heroCountIncIntellect; j++)
            {
                _incIntellect[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountIncAgility = Read_Int16(buffer, ref pos);
            int[] _incAgility = new int[_heroCountIncAgility];
            for (int j = 0; j < (int)_heroCountIncAgility; j++)
            {
                _incAgility[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountIncStrength = Read_Int16(buffer, ref pos);
            int[] _incStrength = new int[_heroCountIncStrength];
            for (int j = 0; j < (int)_heroCountIncStrength; j++)
            {
                _incStrength[j] = Read_Int32(buffer, ref pos);
            }
            // The init lists for block rate, HP and MP follow the six attribute lists directly.
            // Together with normal attack type they make up the last int block before the string
            // lists.
            short _heroCountInitBlockRate = Read_Int16(buffer, ref pos);
            int[] _initBlockRate = new int[_heroCountInitBlockRate];
            for (int j = 0; j < (int)_heroCountInitBlockRate; j++)
            {
                _initBlockRate[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountInitHP = Read_Int16(buffer, ref pos);
            int[] _initHP = new int[_heroCountInitHP];
            for (int j = 0; j < (int)_heroCountInitHP; j++)
            {
                _initHP[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountInitMP = Read_Int16(buffer, ref pos);
            int[] _initMP = new int[_heroCountInitMP];
            for (int j = 0; j < (int)_heroCountInitMP; j++)
            {
                _initMP[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountNormalAttackType = Read_Int16(buffer, ref pos);
            int[] _normalAttackType = new int[_heroCountNormalAttackType];
            for (int j = 0; j < (int)_heroCountNormalAttackType; j++)
            {
                _normalAttackType[j] = Read_Int32(buffer, ref pos);
            }
            // Three string lists in a row (name icon, default skin, JSON name) separate the int
            // attribute lists from the final three relationship lists.
            short _heroCountNameICON = Read_Int16(buffer, ref pos);
            string[] _nameICON = new string[_heroCountNameICON];
            for (int j = 0; j < (int)_heroCountNameICON; j++)
            {
                _nameICON[j] = Read_String(buffer, ref pos);
            }
            short _heroCountDefaultSkin = Read_Int16(buffer, ref pos);
            string[] _DefaultSkin = new string[_heroCountDefaultSkin];
            for (int j = 0; j < (int)_heroCountDefaultSkin; j++)
            {
                _DefaultSkin[j] = Read_String(buffer, ref pos);
            }
            short _heroCountJsonName = Read_Int16(buffer, ref pos);
            string[] _jsonName = new string[_heroCountJsonName];
            for (int j = 0; j < (int)_heroCountJsonName; j++)
            {
                _jsonName[j] = Read_String(buffer, ref pos);
            }
            // The last three blocks, friendliness, morale and intimateness, end this message's
            // payload. Nothing is read after the intimateness list.
            short _heroCountInitFriendliness = Read_Int16(buffer, ref pos);
            int[] _initFriendliness = new int[_heroCountInitFriendliness];
            for (int j = 0; j < (int)_heroCountInitFriendliness; j++)
            {
                _initFriendliness[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountInitMorale = Read_Int16(buffer, ref pos);
            int[] _initMorale = new int[_heroCountInitMorale];
            for (int j = 0; j < (int)_heroCountInitMorale; j++)
            {
                _initMorale[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountInitIntimateness = Read_Int16(buffer, ref pos);
            int[] _initIntimateness = new int[_heroCountInitIntimateness];
            for (int j = 0; j < (int)_heroCountInitIntimateness; j++)
            {
                _initIntimateness[j] = Read_Int32(buffer, ref pos);
            }

            // The argument order matches the read order, except that the variable names carry the
            // meaning. Changing Client.heroCfgInit's parameter order needs this call changed to
            // match.
            Client.heroCfgInit(_heroCfgID, _name, _intellect, _agility, _strength, _incIntellect, _incAgility, _incStrength,
_initBlockRate, _initHP, _initMP, _normalAttackType, _nameICON, _DefaultSkin, _jsonName,
_initFriendliness, _initMorale, _initIntimateness);
        }

        /// <summary>
        /// Decodes the player's per-hero state as seventeen separately counted int lists in a fixed
        /// order, ending with the power item list, and passes them to Client.playerHeroInit. Unlike
        /// OnheroCfgInit, every list here is int, so each element takes one Read_Int32 call.
        /// </summary>
        private static void OnplayerHeroInit(byte[] buffer, ref int pos)
        {
            // The first list is the hero config IDs. Later lists are passed alongside it by
            // position only, because no hero ID is read with the later lists.
            short _heroCount = Read_Int16(buffer, ref pos);
            int[] _heroCfgID = new int[_heroCount];
            for (int j = 0; j < (int)_heroCount; j++)
            {
                _heroCfgID[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountLevel = Read_Int16(buffer, ref pos);
            int[] _level = new int[_heroCountLevel];
            for (int j = 0; j < (int)_heroCountLevel; j++)
            {
                _level[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountStar = Read_Int16(buffer, ref pos);
            int[] _star = new int[_heroCountStar];
            for (int j = 0; j < (int)_heroCountStar; j++)
            {
                _star[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountChoice = Read_Int16(buffer, ref pos);
            int[] _choice = new int[_heroCountChoice];
            for (int j = 0; j < (int)_heroCountChoice; j++)
            {
                _choice[j] = Read_Int32(buffer, ref pos);
            }
            // Seven equipment slot lists follow in a row: weapon, ring, belt, boot, chest, helm
            // and amulet. Each is its own count-prefixed int block.
            short _heroCountWeaponID = Read_Int16(buffer, ref pos);
            int[] _weaponID = new int[_heroCountWeaponID];
            for (int j = 0; j < (int)_heroCountWeaponID; j++)
            {
                _weaponID[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountRingID = Read_Int16(buffer, ref pos);
            int[] _ringID = new int[_heroCountRingID];
            for (int j = 0; j < (int)_heroCountRingID; j++)
            {
                _ringID[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountBeltID = Read_Int16(buffer, ref pos);
            int[] _beltID = new int[_heroCountBeltID];
            for (int j = 0; j < (int)_heroCountBeltID; j++)
            {
                _beltID[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountBootID = Read_Int16(buffer, ref pos);
            int[] _bootID = new int[_heroCountBootID];
            for (int j = 0; j < (int)_heroCountBootID; j++)
            {
                _bootID[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountChestID = Read_Int16(buffer, ref pos);
            int[] _chestID = new int[_heroCountChestID];
            for (int j = 0; j < (int)_heroCountChestID; j++)
            {
                _chestID[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountHelmID = Read_Int16(buffer, ref pos);
            int[] _helmID = new int[_heroCountHelmID];
            for (int j = 0; j < (int)_heroCountHelmID; j++)
            {
                _helmID[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountAmuletID = Read_Int16(buffer, ref pos);
            int[] _amuletID = new int[_heroCountAmuletID];
            for (int j = 0; j < (int)_heroCountAmuletID; j++)
            {
                _amuletID[j] = Read_Int32(buffer, ref pos);
            }
            // Experience and skin follow the equipment blocks, then the three relationship lists,
            // then the power item list.
            short _heroCountHeroExp = Read_Int16(buffer, ref pos);
            int[] _heroExp = new int[_heroCountHeroExp];
            for (int j = 0; j < (int)_heroCountHeroExp; j++)
            {
                _heroExp[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountHeroSkin = Read_Int16(buffer, ref pos);
            int[] _heroSkin = new int[_heroCountHeroSkin];
            for (int j = 0; j < (int)_heroCountHeroSkin; j++)
            {
                _heroSkin[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountFriendliness = Read_Int16(buffer, ref pos);
            int[] _friendliness = new int[_heroCountFriendliness];
            for (int j = 0; j < (int)_heroCountFriendliness; j++)
            {
                _friendliness[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountMorale = Read_Int16(buffer, ref pos);
            int[] _morale = new int[_heroCountMorale];
            for (int j = 0; j < (int)_heroCountMorale; j++)
            {
                _morale[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountIntimateness = Read_Int16(buffer, ref pos);
            int[] _intimateness = new int[_heroCountIntimateness];
            for (int j = 0; j < (int)_heroCountIntimateness; j++)
            {
                _intimateness[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountPowerItemID = Read_Int16(buffer, ref pos);
            int[] _powerItemID = new int[_heroCountPowerItemID];
            for (int j = 0; j < (int)_heroCountPowerItemID; j++)
            {
                _powerItemID[j] = Read_Int32(buffer, ref pos);
            }

            // The seventeen arrays go out in read order. Client.playerHeroInit receives them
            // unchanged, whatever lengths the payload gave.
            Client.playerHeroInit(_heroCfgID, _level, _star, _choice, _weaponID,
            _ringID, _beltID, _bootID, _chestID,
            _helmID, _amuletID, _heroExp, _heroSkin,
            _friendliness, _morale, _intimateness, _powerItemID);
        }

        /// <summary>
        /// Decodes six more count-prefixed int lists (second weapon, quality item, gloves,
        /// necklace, shoulder, pendant) as a separate message, and hands them to
        /// Client.playerHeroInitExtra. This handler reads no hero ID list of its own.
        /// </summary>
        private static void OnplayerHeroInitExtra(byte[] buffer, ref int pos)
        {
            // Same layout as every list in OnplayerHeroInit: a short count, then that many
            // Read_Int32 values.
            short _heroCountWeaponID2 = Read_Int16(buffer, ref pos);
            int[] _weaponID2 = new int[_heroCountWeaponID2];
            for (int j = 0; j < (int)_heroCountWeaponID2; j++)
            {
                _weaponID2[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountQualityItemID = Read_Int16(buffer, ref pos);
            int[] _qualityItemID = new int[_heroCountQualityItemID];
            for (int j = 0; j < (int)_heroCountQualityItemID; j++)
            {
                _qualityItemID[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountGlovesID = Read_Int16(buffer, ref pos);
            int[] _glovesID = new int[_heroCountGlovesID];
            for (int j = 0; j < (int)_heroCountGlovesID; j++)
            {
                _glovesID[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountNecklaceID = Read_Int16(buffer, ref pos);
            int[] _necklaceID = new int[_heroCountNecklaceID];
            for (int j = 0; j < (int)_heroCountNecklaceID; j++)
            {
                _necklaceID[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountShoulderID = Read_Int16(buffer, ref pos);
            int[] _shoulderID = new int[_heroCountShoulderID];
            for (int j = 0; j < (int)_heroCountShoulderID; j++)
            {
                _shoulderID[j] = Read_Int32(buffer, ref pos);
            }
            short _heroCountPendantID = Read_Int16(buffer, ref pos);
            int[] _pendantID = new int[_heroCountPendantID];
            for (int j = 0; j < (int)_heroCountPendantID; j++)
            {
                _pendantID[j] = Read_Int32(buffer, ref pos);
            }

            // The six arrays are passed in the order they were read.
            Client.playerHeroInitExtra(_weaponID2, _qualityItemID, _glovesID, _necklaceID, _shoulderID, _pendantID);
        }

        /// <summary>
        /// Decodes one hero's skin list: a single int hero config ID, followed by a count-prefixed
        /// list of ints.
        /// </summary>
        private static void OnplayerHeroSkin(byte[] buffer, ref int pos)
        {
            // The ID is read before the count, so it is a plain Read_Int32 with no prefix of its
            // own.
            int _heroCfgID = Read_Int32(buffer, ref pos);
            short _skinCount = Read_Int16(buffer, ref pos);
            int[] _skinList = new int[_skinCount];
            // A skin count of 0 sends an empty array to Client.playerHeroSkin.
            for (int j = 0; j < (int)_skinCount; j++)
            {
                _skinList[j] = Read_Int32(buffer, ref pos);
            }

            Client.playerHeroSkin(_heroCfgID, _skinList);
        }

        /// <summary>
        /// Four fixed ints in a row: hero config ID, item ID, item SQL ID and reason. They are
        /// forwarded to Client.heroEquipWeaponAck without any check here.
        /// </summary>
        private static void OnheroEquipWeaponAck(byte[] buffer, ref int pos)
        {
            int _heroCfgID = Read_Int32(buffer, ref pos);
            int _itemID = Read_Int32(buffer, ref pos);
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.heroEquipWeaponAck(_heroCfgID, _itemID, _itemSqlId, _reason);
        }

        /// <summary>
        /// Same four-int layout and read order as OnheroEquipWeaponAck, sent to the unequip
        /// callback instead.
        /// </summary>
        private static void OnheroUnEquipWeaponAck(byte[] buffer, ref int pos)
        {
            int _heroCfgID = Read_Int32(buffer, ref pos);
            int _itemID = Read_Int32(buffer, ref pos);
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.heroUnEquipWeaponAck(_heroCfgID, _itemID, _itemSqlId, _reason);
        }

        /// <summary>
        /// Five fixed ints, item SQL ID, level, quality, star and reason, make up the whole sell
        /// acknowledgement.
        /// </summary>
        private static void OnsellItemAck(byte[] buffer, ref int pos)
        {
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _level = Read_Int32(buffer, ref pos);
            int _quality = Read_Int32(buffer, ref pos);
            int _star = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.sellItemAck(_itemSqlId, _level, _quality, _star, _reason);
        }

        /// <summary>
        /// Same four-int layout as the weapon equip acknowledgement, sent to
        /// Client.heroEquipPowerItemAck.
        /// </summary>
        private static void OnheroEquipPowerItemAck(byte[] buffer, ref int pos)
        {
            int _heroCfgID = Read_Int32(buffer, ref pos);
            int _itemID = Read_Int32(buffer, ref pos);
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.heroEquipPowerItemAck(_heroCfgID, _itemID, _itemSqlId, _reason);
        }

        /// <summary>
        /// The unequip counterpart of OnheroEquipPowerItemAck, with identical field order.
        /// </summary>
        private static void OnheroUnEquipPowerItemAck(byte[] buffer, ref int pos)
        {
            int _heroCfgID = Read_Int32(buffer, ref pos);
            int _itemID = Read_Int32(buffer, ref pos);
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.heroUnEquipPowerItemAck(_heroCfgID, _itemID, _itemSqlId, _reason);
        }

        /// <summary>
        /// Three ints: item SQL ID, gold coin amount and reason.
        /// </summary>
        private static void OnheroUnlockBoxAck(byte[] buffer, ref int pos)
        {
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _goldCoinAmt = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.heroUnlockBoxAck(_itemSqlId, _goldCoinAmt, _reason);
        }

        /// <summary>
        /// Like OnheroUnlockBoxAck, but with a diamond amount read between the item SQL ID and the
        /// gold coin amount, so the two payloads are not interchangeable.
        /// </summary>
        private static void OnheroUnlockBoxWithoutKeyAck(byte[] buffer, ref int pos)
        {
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _diamondAmt = Read_Int32(buffer, ref pos);
            int _goldCoinAmt = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.heroUnlockBoxWithoutKeyAck(_itemSqlId, _diamondAmt, _goldCoinAmt, _reason);
        }

        /// <summary>
        /// The shortest fixed acknowledgement here: a gold coin amount followed by a reason.
        /// </summary>
        private static void OnBuyStorageSlotAck(byte[] buffer, ref int pos)
        {
            int _goldCoinAmt = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.BuyStorageSlotAck(_goldCoinAmt, _reason);
        }

        /// <summary>
        /// Nine ints: item SQL ID, diamond and gold coin amounts, five item values, and a reason
        /// read last.
        /// </summary>
        private static void OnheroUnlockItemBoxPetAck(byte[] buffer, ref int pos)
        {
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _diamondAmt = Read_Int32(buffer, ref pos);
            int _goldCoinAmt = Read_Int32(buffer, ref pos);
            // The item values are five separate fields, not a counted list, so this payload always
            // carries exactly five, with no prefix.
            int _item1 = Read_Int32(buffer, ref pos);
            int _item2 = Read_Int32(buffer, ref pos);
            int _item3 = Read_Int32(buffer, ref pos);
            int _item4 = Read_Int32(buffer, ref pos);
            int _item5 = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.heroUnlockItemBoxPetAck(_itemSqlId, _diamondAmt, _goldCoinAmt, _item1, _item2,
             _item3, _item4, _item5, _reason);
        }

        /// <summary>
        /// Six ints: item SQL ID and five item values. This message has no reason field, unlike the
        /// pet box variant.
        /// </summary>
        private static void OnheroUnlockItemBoxItemAck(byte[] buffer, ref int pos)
        {
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _item1 = Read_Int32(buffer, ref pos);
            int _item2 = Read_Int32(buffer, ref pos);
            int _item3 = Read_Int32(buffer, ref pos);
            int _item4 = Read_Int32(buffer, ref pos);
            int _item5 = Read_Int32(buffer, ref pos);

            Client.heroUnlockItemBoxItemAck(_itemSqlId, _item1, _item2, _item3, _item4, _item5);
        }

        /// <summary>
        /// Five ints: item SQL ID and four item values. This is one fewer item than the item box
        /// handler. The misspelled name matches the Client method it calls.
        /// </summary>
        private static void OnheroUnlcokItemBoxRuneAck(byte[] buffer, ref int pos)
        {
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _item1 = Read_Int32(buffer, ref pos);
            int _item2 = Read_Int32(buffer, ref pos);
            int _item3 = Read_Int32(buffer, ref pos);
            int _item4 = Read_Int32(buffer, ref pos);

            Client.heroUnlcokItemBoxRuneAck(_itemSqlId, _item1, _item2, _item3, _item4);
        }

        /// <summary>
        /// Two ints, pet SQL ID then pet config ID, are the whole payload.
        /// </summary>
        private static void OnsellPetAck(byte[] buffer, ref int pos)
        {
            int _petSqlId = Read_Int32(buffer, ref pos);
            int _petCfgId = Read_Int32(buffer, ref pos);

            Client.sellPetAck(_petSqlId, _petCfgId);
        }

        /// <summary>
        /// Reads hero config ID before pet SQL ID. The unequip handler below uses the same order.
        /// </summary>
        private static void OnequipPetAck(byte[] buffer, ref int pos)
        {
            int _heroCfgId = Read_Int32(buffer, ref pos);
            int _petSqlId = Read_Int32(buffer, ref pos);

            Client.equipPetAck(_heroCfgId, _petSqlId);
        }

        /// <summary>
        /// Identical layout to OnequipPetAck, routed to Client.unEquipPetAck.
        /// </summary>
        private static void OnunEquipPetAck(byte[] buffer, ref int pos)
        {
            int _heroCfgId = Read_Int32(buffer, ref pos);
            int _petSqlId = Read_Int32(buffer, ref pos);

            Client.unEquipPetAck(_heroCfgId, _petSqlId);
        }

        /// <summary>
        /// Eight ints followed by one float: config ID, SQL ID, total capacity, occupation, level,
        /// quality, star, a force-get flag, then the base probability.
        /// </summary>
        private static void OngotLootItem(byte[] buffer, ref int pos)
        {
            int _itemCfgId = Read_Int32(buffer, ref pos);
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _totalCapacity = Read_Int32(buffer, ref pos);
            int _occupation = Read_Int32(buffer, ref pos);
            int _itemlevel = Read_Int32(buffer, ref pos);
            int _itemquality = Read_Int32(buffer, ref pos);
            int _itemstar = Read_Int32(buffer, ref pos);
            // The force-get value arrives as an int and is passed as an int. Any reading of it as
            // a flag happens in Client.gotLootItem.
            int _isForceGet = Read_Int32(buffer, ref pos);
            // The only float field in this message comes last, read with Read_Single after all the
            // ints.
            float _baseprob = Read_Single(buffer, ref pos);

            Client.gotLootItem(_itemCfgId, _itemSqlId, _totalCapacity, _occupation, _itemlevel, _itemquality, _itemstar, _isForceGet, _baseprob);
        }

        /// <summary>
        /// Four ints, config ID, SQL ID, level and quality, the same shape OngotOrnament reads.
        /// </summary>
        private static void OngotPowerItem(byte[] buffer, ref int pos)
        {
            int _itemCfgId = Read_Int32(buffer, ref pos);
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _itemlevel = Read_Int32(buffer, ref pos);
            int _itemquality = Read_Int32(buffer, ref pos);

            Client.gotPowerItem(_itemCfgId, _itemSqlId, _itemlevel, _itemquality);
        }

        /// <summary>
        /// Reads no fields and leaves pos where it was, so this message type carries its meaning by
        /// its type alone.
        /// </summary>
        private static void OngotStuffItem(byte[] buffer, ref int pos)
        {
            Client.gotStuffItem();
        }

        /// <summary>
        /// Stuff ID then reason, both ints.
        /// </summary>
        private static void OnactiveStuffAck(byte[] buffer, ref int pos)
        {
            int _stuffID = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.activeStuffAck(_stuffID, _reason);
        }

        /// <summary>
        /// Six ints: page, location, config ID, SQL ID, level and a full-info value. The page and
        /// location come first, ahead of the item identifiers.
        /// </summary>
        private static void OngotRune(byte[] buffer, ref int pos)
        {
            int _page = Read_Int32(buffer, ref pos);
            int _locate = Read_Int32(buffer, ref pos);
            int _itemCfgId = Read_Int32(buffer, ref pos);
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _itemlevel = Read_Int32(buffer, ref pos);
            int _forceFullInfo = Read_Int32(buffer, ref pos);

            Client.gotRune(_page, _locate, _itemCfgId, _itemSqlId, _itemlevel, _forceFullInfo);
        }

        /// <summary>
        /// Same four-int layout as OngotPowerItem, routed to Client.gotOrnament.
        /// </summary>
        private static void OngotOrnament(byte[] buffer, ref int pos)
        {
            int _itemCfgId = Read_Int32(buffer, ref pos);
            int _itemSqlId = Read_Int32(buffer, ref pos);
            int _itemlevel = Read_Int32(buffer, ref pos);
            int _itemquality = Read_Int32(buffer, ref pos);

            Client.gotOrnament(_itemCfgId, _itemSqlId, _itemlevel, _itemquality);
        }

        /// <summary>
        /// Opens with a single byte index read by Read_Byte, then two ints, diamond amount and
        /// reason.
        /// </summary>
        private static void OnplayerUnlockPackageAck(byte[] buffer, ref int pos)
        {
            // Passed on as a byte, so the index range is 0–255.
            byte _unlockPackIdx = Read_Byte(buffer, ref pos);
            int _diamondAmt = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.playerUnlockPackageAck(_unlockPackIdx, _diamondAmt, _reason);
        }

        /// <summary>
        /// A byte index, then three ints: unlock cost, rune count and reason.
        /// </summary>
        private static void OnplayerUnlockRunePackageAck(byte[] buffer, ref int pos)
        {
            byte _unlockidx = Read_Byte(buffer, ref pos);
            int _unlockcost = Read_Int32(buffer, ref pos);
            int _runeCount = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.playerUnlockRunePackageAck(_unlockidx, _unlockcost, _runeCount, _reason);
        }

        /// <summary>
        /// A byte index, then unlock cost and reason. Same as the rune package variant without the
        /// rune count.
        /// </summary>
        private static void OnplayerUnlockPetPackage(byte[] buffer, ref int pos)
        {
            byte _unlockidx = Read_Byte(buffer, ref pos);
            int _unlockcost = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.playerUnlockPetPackage(_unlockidx, _unlockcost, _reason);
        }

        /// <summary>
        /// A byte acknowledgement index, then gold coin amount and item amount as ints.
        /// </summary>
        private static void OnsellStuffItemAck(byte[] buffer, ref int pos)
        {
            byte _ackIdx = Read_Byte(buffer, ref pos);
            int _goldCoinAmt = Read_Int32(buffer, ref pos);
            int _amount = Read_Int32(buffer, ref pos);

            Client.sellStuffItemAck(_ackIdx, _goldCoinAmt, _amount);
        }

        /// <summary>
        /// Two ints, a client-request value and a charge, are followed by a count-prefixed list of
        /// ItemUnit records.
        /// </summary>
        private static void OngotGiftPackInfo(byte[] buffer, ref int pos)
        {
            int _isClientRequest = Read_Int32(buffer, ref pos);
            int _charge = Read_Int32(buffer, ref pos);
            short _giftCount = Read_Int16(buffer, ref pos);
            // Each ItemUnit is decoded by Read_ItemUnit, which advances pos over however many
            // fields that record holds before the next one is read.
            ItemUnit[] _giftItemList = new ItemUnit[_giftCount];
            for (int j = 0; j < (int)_giftCount; j++)
            {
                _giftItemList[j] = Read_ItemUnit(buffer, ref pos);
            }

            // A gift count of 0 still calls Client.gotGiftPackInfo, with an empty array.
            Client.gotGiftPackInfo(_isClientRequest, _charge, _giftItemList);
        }

        /// <summary>
        /// The whole payload is one count-prefixed list of BossBonus records, each decoded in turn
        /// by Read_BossBonus from the shared position.
        /// </summary>
        private static void OnsendBossBonus(byte[] buffer, ref int pos)
        {
            short _bossBonusCount = Read_Int16(buffer, ref pos);
            BossBonus[] _bossBonusList = new BossBonus[_bossBonusCount];
            for (int j = 0; j < (int)_bossBonusCount; j++)
            {
                _bossBonusList[j] = Read_BossBonus(buffer, ref pos);
            }

            Client.sendBossBonus(_bossBonusList);
        }

        /// <summary>
        /// A single int block index is the entire payload.
        /// </summary>
        private static void OnsendBossBonusOnce(byte[] buffer, ref int pos)
        {
            int _blockIndex = Read_Int32(buffer, ref pos);

            Client.sendBossBonusOnce(_blockIndex);
        }

        /// <summary>
        /// Four ints: remaining count, next unlock price, gold coin amount and reason.
        /// </summary>
        private static void OnaccountUnlockBoxAck(byte[] buffer, ref int pos)
        {
            int _leftCount = Read_Int32(buffer, ref pos);
            int _nextUnlockPrice = Read_Int32(buffer, ref pos);
            int _goldCoinAmt = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.accountUnlockBoxAck(_leftCount, _nextUnlockPrice, _goldCoinAmt, _reason);
        }

        /// <summary>
        /// Four ints: hero config ID, next price, purchase count and reason.
        /// </summary>
        private static void OnbuyHeroAck(byte[] buffer, ref int pos)
        {
            int _heroCfgId = Read_Int32(buffer, ref pos);
            int _heroNextPrice = Read_Int32(buffer, ref pos);
            int _heroBuyTimes = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.buyHeroAck(_heroCfgId, _heroNextPrice, _heroBuyTimes, _reason);
        }

        /// <summary>
        /// Four ints: hero config ID, skin config ID, diamond amount and reason.
        /// </summary>
        private static void OnbuyHeroSkinAck(byte[] buffer, ref int pos)
        {
            int _heroCfgId = Read_Int32(buffer, ref pos);
            int _skinCfgId = Read_Int32(buffer, ref pos);
            int _diamondAmt = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.buyHeroSkinAck(_heroCfgId, _skinCfgId, _diamondAmt, _reason);
        }

        /// <summary>
        /// Three ints: hero config ID, skin config ID and reason. This has no currency field,
        /// unlike the skin purchase acknowledgement.
        /// </summary>
        private static void OnheroChangeSkinAck(byte[] buffer, ref int pos)
        {
            int _heroCfgID = Read_Int32(buffer, ref pos);
            int _skinCfgId = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.heroChangeSkinAck(_heroCfgID, _skinCfgId, _reason);
        }

        /// <summary>
        /// Cost then reason, both ints.
        /// </summary>
        private static void OntalentRetrainAck(byte[] buffer, ref int pos)
        {
            int _cost = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.talentRetrainAck(_cost, _reason);
        }

        /// <summary>
        /// The three relationship values as single ints, in the same order as the relationship
        /// lists in the hero init messages.
        /// </summary>
        private static void OnanswerCall(byte[] buffer, ref int pos)
        {
            int _friendliness = Read_Int32(buffer, ref pos);
            int _morale = Read_Int32(buffer, ref pos);
            int _intimateness = Read_Int32(buffer, ref pos);

            Client.answerCall(_friendliness, _morale, _intimateness);
        }

        /// <summary>
        /// Player level then reason, both ints.
        /// </summary>
        private static void OnLevelUP(byte[] buffer, ref int pos)
        {
            int _playerLevel = Read_Int32(buffer, ref pos);
            int _reason = Read_Int32(buffer, ref pos);

            Client.LevelUP(_playerLevel, _reason);
        }

        /// <summary>
        /// Decodes ten count-prefixed lists, eight int and two string, and passes them to
        /// Client.sendAllHeroCfgToPlayer. It reads fewer lists than OnheroCfgInit: after the HP
        /// list it reads a talent icon string list and stops, so the two payloads cannot be parsed
        /// by each other's handler.
        /// </summary>
        private static void OnsendAllHeroCfgToPlayer(byte[] buffer, ref int pos)
        {
            short _cfgCount = Read_Int16(buffer, ref pos);
            int[] _cfgHeroCfgID = new int[_cfgCount];
            for (int j = 0; j < (int)_cfgCount; j++)
            {
                _cfgHeroCfgID[j] = Read_Int32(buffer, ref pos);
            }
            short _cfgCountName = Read_Int16(buffer, ref pos);
            string[] _cfgName = new string[_cfgCountName];
            for (int j = 0; j < (int)_cfgCountName; j++)
            {
                _cfgName[j] = Read_String(buffer, ref pos);
            }
            // The six attribute and increment lists appear in the same relative order as in
            // OnheroCfgInit.
            short _cfgCountIntellect = Read_Int16(buffer, ref pos);
            int[] _cfgIntellect = new int[_cfgCountIntellect];
            for (int j = 0; j < (int)_cfgCountIntellect; j++)
            {
                _cfgIntellect[j] = Read_Int32(buffer, ref pos);
            }
            short _cfgCountAgility = Read_Int16(buffer, ref pos);
            int[] _cfgAgility = new int[_cfgCountAgility];
            for (int j = 0; j < (int)_cfgCountAgility; j++)
            {
                _cfgAgility[j] = Read_Int32(buffer, ref pos);
            }
            short _cfgCountStrength = Read_Int16(buffer, ref pos);
            int[] _cfgStrength = new int[_cfgCountStrength];
            for (int j = 0; j < (int)_cfgCountStrength; j++)
            {
                _cfgStrength[j] = Read_Int32(buffer, ref pos);
            }
            short _cfgCountIncIntellect = Read_Int16(buffer, ref pos);
            int[] _cfgIncIntellect = new int[_cfgCountIncIntellect];
            for (int j = 0; j < (int)_cfgCountIncIntellect; j++)
            {
                _cfgIncIntellect[j] = Read_Int32(buffer, ref pos);
            }
            short _cfgCountIncAgility = Read_Int16(buffer, ref pos);
            int[] _cfgIncAgility = new int[_cfgCountIncAgility];
            for (int j = 0; j < (int)_cfgCountIncAgility; j++)
            {
                _cfgIncAgility[j] = Read_Int32(buffer, ref pos);
            }
            short _cfgCountIncStrength = Read_Int16(buffer, ref pos);
            int[] _cfgIncStrength = new int[_cfgCountIncStrength];
            for (int j = 0; j < (int)_cfgCountIncStrength; j++)
            {
                _cfgIncStrength[j] = Read_Int32(buffer, ref pos);
            }
            // HP is the only init value in this message. No block rate or MP list sits between the
            // increments and this block.
            short _cfgCountInitHP = Read_Int16(buffer, ref pos);
            int[] _cfgInitHP = new int[_cfgCountInitHP];
            for (int j = 0; j < (int)_cfgCountInitHP; j++)
            {
                _cfgInitHP[j] = Read_Int32(buffer, ref pos);
            }
            // A string list ends the payload, read with Read_String per element.
            short _cfgCountIconTalent = Read_Int16(buffer, ref pos);
            string[] _cfgIconTalent = new string[_cfgCountIconTalent];
            for (int j = 0; j < (int)_cfgCountIconTalent; j++)
            {
                _cfgIconTalent[j] = Read_String(buffer, ref pos);
            }

            // The argument order matches the read order.
            Client.sendAllHeroCfgToPlayer(_cfgHeroCfgID, _cfgName, _cfgIntellect, _cfgAgility, _cfgStrength, _cfgIncIntellect, _cfgIncAgility, _cfgIncStrength,
                _cfgInitHP, _cfgIconTalent);
        }

        /// <summary>
        /// Decodes eight count-prefixed lists, four int then four string, describing equipment
        /// configs, and passes them to Client.sendAllEquipCfgToPlayer. All the int lists come
        /// before any string list.
        /// </summary>
        private static void OnsendAllEquipCfgToPlayer(byte[] buffer, ref int pos)
        {
            short _cfgCountCfgItemID = Read_Int16(buffer, ref pos);
            int[] _cfgCfgItemID = new int[_cfgCountCfgItemID];
            for (int j = 0; j < (int)_cfgCountCfgItemID; j++)
            {
                _cfgCfgItemID[j] = Read_Int32(buffer, ref pos);
            }
            short _cfgCountTypeID = Read_Int16(buffer, ref pos);
            int[] _cfgTypeID = new int[_cfgCountTypeID];
            for (int j = 0; j < (int)_cfgCountTypeID; j++)
            {
                _cfgTypeID[j] = Read_Int32(buffer, ref pos);
            }
            short _cfgCountPosition = Read_Int16(buffer, ref pos);
            int[] _cfgPosition = new int[_cfgCountPosition];
            for (int j = 0; j < (int)_cfgCountPosition; j++)
            {
                _cfgPosition[j] = Read_Int32(buffer, ref pos);
            }
            short _cfgCountOccupation = Read_Int16(buffer, ref pos);
            int[] _cfgOccupation = new int[_cfgCountOccupation];
            for (int j = 0; j < (int)_cfgCountOccupation; j++)
            {
                _cfgOccupation[j] = Read_Int32(buffer, ref pos);
            }
            // From here on every list is strings: JSON name, icon, model and description, each
            // read with Read_String.
            short _cfgCountJsonName = Read_Int16(buffer, ref pos);
            string[] _cfgJsonName = new string[_cfgCountJsonName];
            for (int j = 0; j < (int)_cfgCountJsonName; j++)
            {
                _cfgJsonName[j] = Read_String(buffer, ref pos);
            }
            short _cfgCountIconEquip = Read_Int16(buffer, ref pos);
            string[] _cfgIconEquip = new string[_cfgCountIconEquip];
            for (int j = 0; j < (int)_cfgCountIconEquip; j++)
            {
                _cfgIconEquip[j] = Read_String(buffer, ref pos);
            }
            short _cfgCountModleEquip = Read_Int16(buffer, ref pos);
            string[] _cfgModleEquip = new string[_cfgCountModleEquip];
            for (int j = 0; j < (int)_cfgCountModleEquip; j++)
            {
                _cfgModleEquip[j] = Read_String(buffer, ref pos);
            }
            short _cfgCountDescription = Read_Int16(buffer, ref pos);
            string[] _cfgDescription = new string[_cfgCountDescription];
            for (int j = 0; j < (int)_cfgCountDescription; j++)
            {
                _cfgDescription[j] = Read_String(buffer, ref pos);
            }

            // The four int arrays and four string arrays are forwarded in read order. "Modle" is
            // kept as spelled, to match the local names.
            Client.sendAllEquipCfgToPlayer(_cfgCfgItemID, _cfgTypeID, _cfgPosition, _cfgOccupation, _cfgJsonName, _cfgIconEquip, _cfgModleEquip, _cfgDescription);
        }

        /// <summary>
        /// Decodes six count-prefixed lists and passes them to Client.sendAllEquipDPSToPlayer. The
        /// first list is ints, and the five after it are floats read with Read_Single.
        /// </summary>
        private static void OnsendAllEquipDPSToPlayer(byte[] buffer, ref int pos)
        {
            short _dpsArmorCount = Read_Int16(buffer, ref pos);
            int[] _dpsArmor = new int[_dpsArmorCount];
            for (int j = 0; j < (int)_dpsArmorCount; j++)
            {
                _dpsArmor[j] = Read_Int32(buffer, ref pos);
            }
            // From this block on, elements are floats. Reading one of them with Read_Int32 instead
            // would shift or misinterpret the rest of the payload, unless the widths happen to
            // match.
            short _dpsMagicCount = Read_Int16(buffer, ref pos);
            float[] _dpsMagic = new float[_dpsMagicCount];
            for (int j = 0; j < (int)_dpsMagicCount; j++)
            {
                _dpsMagic[j] = Read_Single(buffer, ref pos);
            }
            short _dpsPhysicCount = Read_Int16(buffer, ref pos);
            float[] _dpsPhysic = new float[_dpsPhysicCount];
            for (int j = 0; j < (int)_dpsPhysicCount; j++)
            {
                _dpsPhysic[j] = Read_Single(buffer, ref pos);
            }
            short _dpsHalfMagicCount = Read_Int16(buffer, ref pos);
            float[] _dpsHalfMagic = new float[_dpsHalfMagicCount];
            for (int j = 0; j < (int)_dpsHalfMagicCount; j++)
            {
                _dpsHalfMagic[j] = Read_Single(buffer, ref pos);
            }
            short _dpsHybridCount = Read_Int16(buffer, ref pos);
            float[] _dpsHybrid = new float[_dpsHybridCount];
            for (int j = 0; j < (int)_dpsHybridCount; j++)
            {
                _dpsHybrid[j] = Read_Single(buffer, ref pos);
            }
            // The last list in the payload. Nothing is read after it before the six arrays are
            // handed on.
            short _dpsFreeCount = Read_Int16(buffer, ref pos);
            float[] _dpsFree = new float[_dpsFreeCount];
            for (int j = 0; j < (int)_dpsFreeCount; j++)
            {
                _dpsFree[j] = Read_Single(buffer, ref pos);
            }

            Client.sendAllEquipDPSToPlayer(_dpsArmor, _dpsMagic, _dpsPhysic, _dpsHalfMagic, _dpsHybrid, _dpsFree);
        }
    }
}
