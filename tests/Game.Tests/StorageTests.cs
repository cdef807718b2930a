/*
 * Xunit tests that drive the game client's storage screen through a GameHarness. Each test logs in
 * as a guest with OpenStorage and clicks UI objects by their hierarchy paths, built from the path
 * constants. It then waits for the client managers' state, a label or the server's record of
 * received messages to change, and ends by asserting that game.Errors is empty. Slot turns an
 * equip or item id into the grid slot path by rebuilding the same list the current page shows.
 * Some tests call Restart and log in again to check that the server kept the change.
 */
using System.Collections;
using Config;
using Message;
using UnityEngine;
using Xunit;

// Job 2: the storage, opened from the main menu's bag button. The server stand-in's storage rows give a new account
// (Rows.Storage.cs): equips 201 iron hammer, 202 battle axe, 203 and 206 personal chests (a green key each), 204 item box,
// 205 gift pack; items 32 and 33 potions (x5), 34 shield scroll, 1101 green key, 42 beast fang (x10). Hero 1 holds weapon 101.
public class StorageTests
{
	const string Panel = "RootOfAllUI/PanelStorage";
	/// <summary>
	/// A page number is appended to this path, so Pages + "2" is the Page2 tab and Pages + "4" is
	/// the Page4 tab.
	/// </summary>
	const string Pages = Panel + "/PanelFrame/Anchor-Center/offset/BaseFrame/RightFrame/Pages/Page";
	const string Left = Panel + "/PanelOther/Anchor-Center/offset/BaseItem/LeftItem";
	const string Table = Panel + "/PanelOther/Anchor-Center/offset/BaseItem/RightItem/StoragePage/DragPanel/SlotTable";
	/// <summary>
	/// A detail number is appended to this path, and the tests show which panel each number is: 1
	/// for equips, 2 for chests, 3 for item boxes, 4 for power items, 5 for materials and 6 for
	/// gift packs.
	/// </summary>
	const string Detail = Left + "/ItemDescFrame/Detail";
	/// <summary>
	/// Ends with a slash so that box names such as "MessageBox" can be appended directly.
	/// </summary>
	const string Boxes = "RootOfAllUI/MsgPanel/Anchor-Center/offset/";
	const string Confirm = Boxes + "MessageBox/BtnConfirm";

	/// <summary>
	/// Every test starts here. The bag button is clicked only after the storage rows have arrived,
	/// because Slot reads the client managers and would fail its own assertion on an empty list.
	/// </summary>
	static GameHarness OpenStorage(bool askForGems = false)
	{
		GameHarness game = new GameHarness();
		game.LoginAsGuest();
		if (askForGems) game.Click(GameHarness.TopBar + "/BtnAskGem");   // 1000 more gems
		// Item 32 is one of the new account's storage rows, so once the manager knows it, the
		// storage data has been loaded.
		Assert.True(game.WaitFor(() => PlayerItemManager.Instance().getPlayerItemByID(32) != null), "no storage data");
		game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnShort01");
		Assert.True(game.Shown(Panel), "no storage");
		return game;
	}

	// the storage slot that shows the player equip (weapons page) or the item (other pages), in the screen's order
	internal static string Slot(int id)
	{
		// Reads the open storage screen to learn which page is shown and which hero is selected,
		// so this method works only while the storage panel is up.
		UIStorageUpdate storage = Client.getStorageUIInstance();
		ArrayList list = new ArrayList();
		// Each page fills the list from a different manager call: page 1 lists hero equips for the
		// selected hero, page 2 lists display items, and any other page lists stuff items of type
		// 4.
		if (storage.nCurPageIndex == 1) PlayerEquipManager.Instance().getDisplayEquipList(1, ref list, storage.selectedHero);
		else if (storage.nCurPageIndex == 2) PlayerItemManager.Instance().getDisplayItemList(2, ref list);
		else PlayerItemManager.Instance().getStuffItemList(4, ref list);
		int i = 0;
		while (i < list.Count && (list[i] is PlayerEquip ? ((PlayerEquip)list[i]).id : ((PlayerItem)list[i]).id) != id) i++;
		Assert.True(i < list.Count, "not in the storage: " + id);
		// Slot names are 1-based and padded to two digits. Index 0 gives Slot01, index 8 gives
		// Slot09, and index 9 gives Slot10.
		return Table + "/GridSlot/Slot" + (i < 9 ? "0" : "") + (i + 1);
	}

	static string Sprite(GameHarness game, string path)
	{
		GameObject go = game.Find(path);
		// Returns null rather than throwing when the object is not found, so a missing icon shows
		// up as a null in the assertion.
		return go != null ? go.GetComponent<UISprite>().spriteName : null;
	}

	static PlayerEquip Equip(int id) { return PlayerEquipManager.Instance().getPlayerEquip(id); }
	/// <summary>
	/// Returns 0 for an item the manager no longer has, so a used-up key reads as a count of 0.
	/// </summary>
	static int Count(int id) { PlayerItem item = PlayerItemManager.Instance().getPlayerItemByID(id); return item != null ? item.count : 0; }

	[Fact]
	public void TheWeaponComesOffAndGoesBackOnAndAPowerItemGoesOn()
	{
		using (GameHarness game = OpenStorage())
		{
			PlayerHero hero = PlayerHeroManager.Instance().getHero(1);
			Assert.Equal("Storage", game.Label(Panel + "/PanelFrame/Anchor-Center/offset/BaseFrame/TitleLabel"));
			Assert.Equal("Hammer1", Sprite(game, Left + "/EquipFrame/Frame1/SlotFrame/EquipSlot2/Icon"));

			// Clicking a worn equip opens detail panel 1 with its button labelled Unequip instead
			// of Equip.
			game.Click(Left + "/EquipFrame/Frame1/SlotFrame/EquipSlot2");
			Assert.Equal("Unequip", game.Label(Detail + "1/ButtonEquip/Label"));
			game.Click(Detail + "1/ButtonEquip");
			Assert.True(game.WaitFor(() => hero.equip2 == 0), "not unequipped");
			Assert.False(game.Shown(Left + "/EquipFrame/Frame1/SlotFrame/EquipSlot2/Icon"));
			// The unequipped weapon now appears in the storage grid with the same sprite it had in
			// the equip slot.
			Assert.Equal("Hammer1", Sprite(game, Slot(101) + "/Info/Icon"));

			game.Click(Slot(101));
			Assert.Equal("[ffffff]Iron Hammer[-]", game.Label(Detail + "1/SelectedEquipItem/NotRetainInfo/Name"));
			Assert.Equal("Equip", game.Label(Detail + "1/ButtonEquip/Label"));
			game.Click(Detail + "1/ButtonEquip");
			Assert.True(game.WaitFor(() => hero.equip1 == 101), "not equipped");   // a main weapon goes to slot 1
			Assert.Equal(5, Equip(101).position);
			Assert.Equal("Hammer1", Sprite(game, Left + "/EquipFrame/Frame1/SlotFrame/EquipSlot1/Icon"));

			game.Click(Pages + "2");
			game.Click(Slot(32));
			Assert.Equal("[ffffff]Strength Potion[-]", game.Label(Detail + "4/PowerItemName"));
			game.Click(Detail + "4/ButtonEquip");
			Assert.True(game.WaitFor(() => hero.battleItem1 == 32), "power item not equipped");
			Assert.Equal("x 5", game.Label(Left + "/EquipFrame/Frame2/PowerUpSlot/PowerSlot1/Label"));

			// another hero's storage view; then back to the main menu
			game.Click(Panel + "/PanelOther/Anchor-Center/offset/BaseItem/HeroSelectItem/Heros/HeroGrid/Hero2");
			Assert.Equal("Not owned", game.Label(Panel + "/PanelOther/Anchor-Center/offset/BaseItem/HeroSelectItem/Heros/HeroGrid/Hero2/Level"));
			// The storage view follows Hero2 while the client's own selected hero stays 1.
			Assert.Equal(2, Client.getStorageUIInstance().selectedHero);
			Assert.Equal(1, Client.getSelectedHeroID());
			game.Click(Panel + "/PanelFrame/Anchor-Center/offset/BaseFrame/BtnBack");
			Assert.True(game.Shown(GameHarness.MainMenu), "not back in the main menu");
			// Seen is read under a lock, as every access to it in this file is. Leaving the screen
			// must send the clearStorageNew message.
			Assert.True(game.WaitFor(() => { lock (game.Server.Seen) return game.Server.Seen.Contains("game:clearStorageNew"); }));

			// the next login shows the hammer where it was put, and the potion worn
			game.Restart();
			game.LoginAsGuest();
			// The hero object is fetched again because the one from before Restart belongs to the
			// previous session.
			hero = PlayerHeroManager.Instance().getHero(1);
			Assert.Equal(101, hero.equip1);
			Assert.Equal(0, hero.equip2);
			Assert.Equal(32, hero.battleItem1);
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void SellAbandonAndDecompose()
	{
		using (GameHarness game = OpenStorage())
		{
			game.Click(Slot(201));
			game.Click(Detail + "1/ButtonSell");
			Assert.Equal("Sell [ffffff]Iron Hammer[-] for 100 gold?", game.Label(Boxes + "MessageBox/Content"));
			game.Click(Confirm);
			Assert.True(game.WaitFor(() => Equip(201) == null), "not sold");
			Assert.Equal("Sold.", game.Label(Boxes + "TemporaryInfoBox/Label"));

			game.Click(Slot(204));
			game.Click(Detail + "3/ButtonAbandon");
			game.Click(Confirm);
			// Abandoning removes the box from the client at once, with no wait; only the server
			// message is waited for.
			Assert.Null(Equip(204));
			Assert.True(game.WaitFor(() => { lock (game.Server.Seen) return game.Server.Seen.Contains("game:abandonItem"); }));

			game.Click(Slot(202));
			Assert.False(game.Shown(Detail + "1/ButtonSell"));   // better than white: destroyed, not sold
			game.Click(Detail + "1/BtnDestroy");
			game.Click(Confirm);
			Assert.True(game.WaitFor(() => Equip(202) == null), "not decomposed");
			Assert.Equal("x240", game.Label(Boxes + "InfoBox/AnimItem/DeItems/Item1Gold/GoldValue"));

			// the battle axe with rune holes is destroyed too; none of them is back at the next login
			game.Click(Boxes + "InfoBox");
			game.Click(Slot(901));
			game.Click(Detail + "1/BtnDestroy");
			game.Click(Confirm);
			Assert.True(game.WaitFor(() => Equip(901) == null), "not decomposed");
			game.Restart();
			game.LoginAsGuest();
			// Equip 203 is untouched by this test, so its presence shows that the new session's
			// storage data has arrived before the null checks run.
			Assert.True(game.WaitFor(() => Equip(203) != null));
			Assert.Null(Equip(201));
			Assert.Null(Equip(204));
			Assert.Null(Equip(202));
			Assert.Null(Equip(901));
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void BoxesOpenWithAKeyOrForGold()
	{
		using (GameHarness game = OpenStorage())
		{
			// a chest with its green key: the key is used up and the weapon shown
			game.Click(Slot(203));
			Assert.Equal("1", game.Label(Detail + "2/KeyItem/KeyIconGrid/Key2/KeyCount"));
			game.Click(Detail + "2/ButtonUnlock");
			Assert.True(game.WaitFor(() => game.Shown(Boxes + "UnlockEquipBox")), "no weapon shown");
			Assert.Equal("[fff800]War Hammer[-]", game.Label(Boxes + "UnlockEquipBox/DealBoxItem/EquipDetail/SelectedEquipItem/NotRetainInfo/Name"));
			Assert.Null(Equip(203));
			// The single green key is consumed by the first chest, which is why the second chest
			// falls back to the gold and gem choice.
			Assert.Equal(0, Count(1101));
			game.Click(Boxes + "UnlockEquipBox/DealBoxItem/EquipDetail/ButtonKeep");
			// The kept weapon enters the storage as player equip 300.
			Assert.Equal(9, Equip(300).equipID);

			// the second chest has no key left: buy it with gold
			game.Click(Slot(206));
			game.Click(Detail + "2/ButtonUnlock");
			Assert.Equal("200", game.Label(Boxes + "OpenEquipBox/BtnGold/Label"));
			game.Click(Boxes + "OpenEquipBox/BtnGold");
			Assert.True(game.WaitFor(() => game.Shown(Boxes + "UnlockEquipBox")), "no weapon shown");
			Assert.False(game.Shown(Boxes + "OpenEquipBox"));
			Assert.Null(Equip(206));

			// an item box for gold, and a gift pack
			game.Click(Boxes + "UnlockEquipBox/DealBoxItem/EquipDetail/ButtonKeep");
			game.Click(Slot(204));
			game.Click(Detail + "3/ButtonUnlock");
			Assert.Equal("650", game.Label(Boxes + "OpenItemBox/HideIsAniming/BtnGold/Label"));
			game.Click(Boxes + "OpenItemBox/HideIsAniming/BtnGold");
			Assert.True(game.WaitFor(() => game.Shown(Boxes + "OpenItemBox/ShowAfterAnim/BtnKeep")), "item box not opened");
			Assert.Equal("[ffffff]Health Potion[-]x3", game.Label(Boxes + "OpenItemBox/ShowAfterAnim/ContentLabel"));
			// The three potions reported in the label land in the item count of id 30.
			Assert.Equal(3, Count(30));
			game.Click(Boxes + "OpenItemBox/ShowAfterAnim/BtnKeep");

			game.Click(Slot(205));
			game.Click(Detail + "6/ButtonUnlock");
			// A gift pack opens without a confirm or payment box, so the test waits only for it to
			// leave the storage.
			Assert.True(game.WaitFor(() => Equip(205) == null), "gift pack not opened");
			Assert.Equal(2, Count(31));
			Assert.Equal("You got [ffffff]Mana Potion[-]!", game.Label(Boxes + "InfoBox/Label"));
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void SlotsAreBoughtByThePageWhenAllCostMoreGemsThanHeld()
	{
		using (GameHarness game = OpenStorage())
		{
			const string buy = Boxes + "PanelBuyStorageSlot/Anchor-Center/offset/SlotBuyUI/BuySlotGrid/BuySlotObj";
			game.Click(Table + "/SlotBtn");
			Assert.Equal("[ff0000]313[-]", game.Label(buy + "3/BtnBuySlot/Label"));   // 76 slots left, 100 gems held
			game.Click(buy + "3/BtnBuySlot");
			Assert.Equal("Not enough gems.", game.Label(Boxes + "MessageBox/Content"));
			game.Click(Confirm);

			game.Click(buy + "2/BtnBuySlot");
			game.Click(Confirm);
			Assert.True(game.WaitFor(() => Client.getPlayerInfo().getLootSlotCount() == 36), "no slots bought");
			Assert.False(game.Shown(Boxes + "PanelBuyStorageSlot"));
			Assert.True(game.Shown(Table + "/GridSlot/Slot36"));
			// Exactly one purchase message was sent, so the refused option sent nothing to the
			// server.
			lock (game.Server.Seen) Assert.Single(game.Server.Seen, "game:BuyStorageSlot");
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void AThirdPowerItemAsksWhichToReplace()
	{
		using (GameHarness game = OpenStorage())
		{
			PlayerHero hero = PlayerHeroManager.Instance().getHero(1);
			game.Click(Pages + "2");
			foreach (int id in new[] { 32, 33 })
			{
				game.Click(Slot(id));
				game.Click(Detail + "4/ButtonEquip");
				// The lambda captures the loop's id, which is a fresh variable on each pass, and
				// accepts either slot because the test does not fix where the first free slot is.
				Assert.True(game.WaitFor(() => hero.battleItem1 == id || hero.battleItem2 == id), "not equipped: " + id);
			}
			game.Click(Slot(34));
			game.Click(Detail + "4/ButtonEquip");
			game.Click(Boxes + "ChangePowerItemTips/SubEquipGrid/BtnPowerItem1");
			Assert.True(game.WaitFor(() => hero.battleItem1 == 34), "not replaced");
			Assert.Equal(33, hero.battleItem2);
			Assert.False(game.Shown(Boxes + "ChangePowerItemTips"));

			game.Click(Left + "/EquipFrame/Frame2/PowerUpSlot/PowerSlot2");
			Assert.Equal("Unequip", game.Label(Detail + "4/ButtonEquip/Label"));
			game.Click(Detail + "4/ButtonEquip");
			Assert.True(game.WaitFor(() => hero.battleItem2 == 0), "not unequipped");
			Assert.False(game.Shown(Left + "/EquipFrame/Frame2/PowerUpSlot/PowerSlot2/Icon"));
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void MaterialsAreUsedAndSoldByCount()
	{
		using (GameHarness game = OpenStorage())
		{
			game.Click(Pages + "4");
			game.Click(Slot(42));
			Assert.Equal("x10", game.Label(Slot(42) + "/Info/Label"));
			game.Click(Detail + "5/BtnUse");
			game.Click(Confirm);
			Assert.True(game.WaitFor(() => Count(42) == 9), "not used");

			game.Click(Detail + "5/BtnSell");
			game.Click(Boxes + "BatchSellBox/Items/BtnAdd");
			game.Click(Boxes + "BatchSellBox/Items/BtnAdd");
			Assert.Equal("3", game.Label(Boxes + "BatchSellBox/Items/Count"));
			// Three fangs at 12 gold each give the 36 shown.
			Assert.Equal("36", game.Label(Boxes + "BatchSellBox/Items/CurrencyItems/Label"));
			game.Click(Boxes + "BatchSellBox/Items/BtnConfirm");
			Assert.True(game.WaitFor(() => Count(42) == 6), "not sold");
			Assert.False(game.Shown(Boxes + "BatchSellBox"));
			Assert.Equal("x6", game.Label(Slot(42) + "/Info/Label"));
			Assert.Empty(game.Errors);
		}
	}

	const string Money = Panel + "/PanelFrame/Anchor-Center/offset/Money";

	// Job 2: an equip sold, one decomposed and materials sold pay the gold the screen showed (100, 240, 3 x 12); so does
	// the Battle Axe with rune holes (the runes' weapon) when destroyed (240).
	[Fact]
	public void SalesAndDecomposingPayTheShownGold()
	{
		using (GameHarness game = OpenStorage())
		{
			// The gold is traced from 1000: the sale adds 100 to make 1100, the two decompositions
			// add 240 each to make 1340 and then 1580, and the materials add 36 to make 1616.
			Assert.Equal("1000", game.Label(Money + "/Gold"));
			game.Click(Slot(201));
			game.Click(Detail + "1/ButtonSell");
			game.Click(Confirm);
			Assert.True(game.WaitFor(() => game.Label(Money + "/Gold") == "1100"), "sale not paid");

			game.Click(Slot(202));
			game.Click(Detail + "1/BtnDestroy");
			game.Click(Confirm);
			Assert.True(game.WaitFor(() => game.Label(Money + "/Gold") == "1340"), "decomposing not paid");
			Assert.Equal("x240", game.Label(Boxes + "InfoBox/AnimItem/DeItems/Item1Gold/GoldValue"));
			game.Click(Slot(901));
			game.Click(Detail + "1/BtnDestroy");
			game.Click(Confirm);
			Assert.True(game.WaitFor(() => game.Label(Money + "/Gold") == "1580"), "the rune weapon not paid");
			Assert.Equal("x240", game.Label(Boxes + "InfoBox/AnimItem/DeItems/Item1Gold/GoldValue"));

			game.Click(Pages + "4");
			game.Click(Slot(42));
			game.Click(Detail + "5/BtnSell");
			game.Click(Boxes + "BatchSellBox/Items/BtnAdd");
			game.Click(Boxes + "BatchSellBox/Items/BtnAdd");
			Assert.Equal("36", game.Label(Boxes + "BatchSellBox/Items/CurrencyItems/Label"));
			game.Click(Boxes + "BatchSellBox/Items/BtnConfirm");
			Assert.True(game.WaitFor(() => game.Label(Money + "/Gold") == "1616"), "materials not paid");
			Assert.Empty(game.Errors);
		}
	}

	// Job 2: a chest without its key, an item box and more slots, bought with gems, take the gems shown (10, 30, 66).
	[Fact]
	public void BoxesWithoutKeysAndSlotsTakeTheShownGems()
	{
		// Passing true asks for 1000 gems, so the balance starts at 1100. The key chest costs
		// nothing, the second chest takes 10 gems for 1090, the item box 30 for 1060, and the
		// slots 66 for 994.
		using (GameHarness game = OpenStorage(true))
		{
			Assert.Equal("1100", game.Label(Money + "/Gem"));
			game.Click(Slot(203));
			game.Click(Detail + "2/ButtonUnlock");   // the only green key
			Assert.True(game.WaitFor(() => game.Shown(Boxes + "UnlockEquipBox")), "no weapon shown");
			game.Click(Boxes + "UnlockEquipBox/DealBoxItem/EquipDetail/ButtonKeep");
			game.Click(Slot(206));
			game.Click(Detail + "2/ButtonUnlock");
			Assert.Equal("10", game.Label(Boxes + "OpenEquipBox/BtnGem/Label"));
			game.Click(Boxes + "OpenEquipBox/BtnGem");
			Assert.True(game.WaitFor(() => game.Shown(Boxes + "UnlockEquipBox")), "no weapon shown");
			Assert.Equal("1090", game.Label(Money + "/Gem"));
			game.Click(Boxes + "UnlockEquipBox/DealBoxItem/EquipDetail/ButtonKeep");

			game.Click(Slot(204));
			game.Click(Detail + "3/ButtonUnlock");
			Assert.Equal("30", game.Label(Boxes + "OpenItemBox/HideIsAniming/BtnGem/Label"));
			game.Click(Boxes + "OpenItemBox/HideIsAniming/BtnGem");
			Assert.True(game.WaitFor(() => game.Shown(Boxes + "OpenItemBox/ShowAfterAnim/BtnKeep")), "item box not opened");
			game.Click(Boxes + "OpenItemBox/ShowAfterAnim/BtnKeep");
			// The charge is waited for after Keep is clicked, since the label may update only
			// after the box's animation.
			Assert.True(game.WaitFor(() => game.Label(Money + "/Gem") == "1060"), "item box not charged");

			game.Click(Table + "/SlotBtn");
			game.Click(Boxes + "PanelBuyStorageSlot/Anchor-Center/offset/SlotBuyUI/BuySlotGrid/BuySlotObj2/BtnBuySlot");
			game.Click(Confirm);
			Assert.True(game.WaitFor(() => game.Label(Money + "/Gem") == "994"), "slots not charged");
			Assert.Empty(game.Errors);
		}
	}
}
