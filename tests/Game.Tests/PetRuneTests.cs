/*
 * Tests of the pet and rune screens, each driving a GameHarness: log in as a guest, wait until the
 * account's pets, runes and items have reached the client, click through UI paths, then check both
 * the labels shown and the state of the client's managers, and at times the server's own records.
 * PackageStorage is shared by both classes to pick a package in the storage before opening it.
 * Several tests call Restart and LoginAsGuest again, so what they check after that has to come
 * back from the server. Most tests end by asserting that the harness collected no errors.
 */
using System.Collections;
using Config;
using Message;
using UnityEngine;
using Xunit;

// The storage (the main menu's bag button) where the player opens pet and rune packages.
static class PackageStorage
{
	/// <summary>
	/// Root of the storage's item panel; Unlock is the button on the selected item's detail, and
	/// SelectPackage takes its being shown as proof that a package was picked.
	/// </summary>
	const string Base = "RootOfAllUI/PanelStorage/PanelOther/Anchor-Center/offset/BaseItem";
	public const string Unlock = Base + "/LeftItem/ItemDescFrame/Detail6/ButtonUnlock";

	// opens the storage and selects the package (player equip id) on its first page
	public static void SelectPackage(GameHarness game, int package)
	{
		// The bottom bar's first short button, whose label the login tests read as "Storage".
		game.Click(GameHarness.MainMenu + "/PanelFrame/Anchor-Bottom/offset/BtnShort01");
		// The slot to click is derived from the order of getDisplayEquipList for page 1 and the
		// selected hero. Slots are named from 01, so index 2 becomes Slot03. A package missing
		// from the list gives IndexOf -1, slot 0 and "Slot00", and the assert below then fails.
		ArrayList equips = new ArrayList();
		PlayerEquipManager.Instance().getDisplayEquipList(1, ref equips, Client.getSelectedHeroID());
		int slot = equips.IndexOf(PlayerEquipManager.Instance().getPlayerEquip(package)) + 1;
		game.Click(Base + "/RightItem/StoragePage/DragPanel/SlotTable/GridSlot/Slot" + slot.ToString("00"));
		Assert.True(game.Shown(Unlock), "no package selected");
	}
}

// Job 5: the pets screen, opened from the main menu's pet button.
public class PetTests
{
	/// <summary>
	/// UI paths of the pets screen; Pets is the grid of pet slots (PetSlot01, PetSlot02, ...), and
	/// Center is the message panel where info boxes, message boxes and temporary notes appear.
	/// </summary>
	const string Base = "RootOfAllUI/PanelPet/PanelFrame/Anchor-Center/offset/BaseFrame";
	const string Left = Base + "/LeftItems";
	const string Right = Base + "/RightItems";
	const string Pets = Right + "/PageItems/Item1/DragPanel/SlotTable/GridSlot";
	const string Center = "RootOfAllUI/MsgPanel/Anchor-Center/offset";

	// the account's pets: 1001 a fire fox at its top level 20, 1002 a water turtle at level 5 (30 of 500 experience)
	static GameHarness OpenPets(bool askForGems = false)
	{
		// The caller owns the returned harness and disposes of it with using.
		GameHarness game = new GameHarness();
		game.LoginAsGuest();
		if (askForGems) game.Click(GameHarness.TopBar + "/BtnAskGem");   // 1000 more gems
		ShowPets(game);
		return game;
	}

	/// <summary>
	/// Kept apart from OpenPets so a test can reopen the screen on the same harness after Restart
	/// and a new login.
	/// </summary>
	static void ShowPets(GameHarness game)
	{
		game.Frames(30);   // the town settles (its camera starts) before the player opens a screen
		// the pets and the pet foods come after the login (RequestExtraData)
		Assert.True(game.WaitFor(() => PlayerPetManager.Instance().getPlayerPetCount() == 2 && PlayerItemManager.getPlayerItemCount(50) == 5), "no pets");
		// The fourth pop menu button, which the login tests find labelled "Pets".
		game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort04");
		Assert.True(game.Shown(Base), "no pets screen");
	}

	// on the feed page the player picks the food slot of the experience elixir (item 50) or another food
	static string ExpFoodSlot(int food = 50)
	{
		// Foods are looked up in the item list for the Deck position, and their index plus one
		// gives the FoodSlot number. Item 50 at index 0 gives FoodSlot01; an item not in the list
		// gives FoodSlot00.
		ArrayList foods = new ArrayList();
		PlayerItemManager.Instance().GetItemListByPos(ref foods, (int)ItemKindEnum.Deck);
		int slot = foods.IndexOf(PlayerItemManager.Instance().getPlayerItemByID(food)) + 1;
		return Right + "/PageItems/Item2/DragPanel/GridSlot/FoodSlot" + slot.ToString("00");
	}

	/// <summary>
	/// Counts the requests of one name the server has received; names are stored with the "game:"
	/// prefix.
	/// </summary>
	static int Requests(GameHarness game, string name)
	{
		// The count is taken while holding the lock on Server.Seen, so the list cannot change
		// during FindAll.
		lock (game.Server.Seen) return game.Server.Seen.FindAll(s => s == "game:" + name).Count;
	}

	/// <summary>
	/// The turtle (1002) at 30 of 500 experience eats one elixir and reaches 130, so the slider
	/// reads 130 / 500 = 0.26 and the level stays 5; the food count goes from 5 to 4.
	/// </summary>
	[Fact]
	public void FeedingAPetShowsItsNewExperience()
	{
		using (GameHarness game = OpenPets())
		{
			// The fox in the first slot shows its top level before anything is clicked.
			Assert.Equal("Lv:20", game.Label(Pets + "/PetSlot01/PetInfo/FlashState/PetLvl"));
			game.Click(Pets + "/PetSlot02");
			// Page2 of the right frame is the feed page, where the food slots appear.
			game.Click(Right + "/PageLabels/Page2");
			string food = ExpFoodSlot();
			game.Click(food);
			Assert.Contains("Exp Elixir", game.Label(Right + "/PageItems/Item2/SelectItem/Name"));
			Assert.Equal("5/1", game.Label(food + "/FoodInfo/Label"));

			game.Click(Left + "/DiffPageItem/Page2/BtnFeed");

			PlayerPet turtle = PlayerPetManager.Instance().GetPlayerPet(1002);
			// turtle is fetched once, so this wait passes only if the manager updates that same
			// object rather than replacing it.
			Assert.True(game.WaitFor(() => turtle.curExp == 130), "not fed");
			// Compared to three decimal places.
			Assert.Equal(130f / 500f, game.Find(Left + "/PetExp").GetComponent<UISlider>().sliderValue, 3);
			Assert.Equal("Lv:5", game.Label(Left + "/CurLvl"));
			Assert.Equal("4/1", game.Label(food + "/FoodInfo/Label"));
			Assert.Equal(4, PlayerItemManager.getPlayerItemCount(50));
			Assert.Empty(game.Errors);
		}
	}

	// the element a fire elixir (item 51) adds is the account's at the next login; water elixirs (52) bought in
	// the shop are on the feed page then and feed the pet
	[Fact]
	public void AnElixirsElementIsKeptAtTheNextLogin()
	{
		// Fire goes from 1/10 to 2/10 after one fire elixir. After the restart the label must
		// still read 2/10, and the three water elixirs bought before it must show as "3/1" and
		// change the water value when fed.
		using (GameHarness game = OpenPets())
		{
			string fire = Left + "/ElementAttrs/Attr1/Value";
			string water = Left + "/ElementAttrs/Attr2/Value";
			game.Click(Pets + "/PetSlot02");
			Assert.Equal("1/10", game.Label(fire));
			game.Click(Right + "/PageLabels/Page2");
			game.Click(ExpFoodSlot(51));
			game.Click(Left + "/DiffPageItem/Page2/BtnFeed");
			Assert.True(game.WaitFor(() => game.Label(fire) == "2/10"), "not fed");
			// The test returns to the town and waits for the top bar before it uses the shop.
			game.Click(Base + "/BtnBack");
			Assert.True(game.WaitFor(() => game.Shown(GameHarness.TopBar)));
			game.BuyInShop("Btn5", "ShopScrollItem01", "BtnGold", 3);

			game.Restart();
			game.LoginAsGuest();
			ShowPets(game);
			game.Click(Pets + "/PetSlot02");
			Assert.Equal("2/10", game.Label(fire));
			// The water value is read before feeding, so the test checks only that it changes, not
			// where it starts.
			string was = game.Label(water);
			game.Click(Right + "/PageLabels/Page2");
			game.Click(ExpFoodSlot(52));
			Assert.Equal("3/1", game.Label(ExpFoodSlot(52) + "/FoodInfo/Label"));
			game.Click(Left + "/DiffPageItem/Page2/BtnFeed");
			Assert.True(game.WaitFor(() => game.Label(water) != was), "not fed");
			Assert.Empty(game.Errors);
		}
	}

	/// <summary>
	/// No pet slot is clicked, so the feed goes to the pet selected when the screen opens, which
	/// this test expects to be the level-20 fox. The refusal must come from the client: no feedPet
	/// request reaches the server and all five elixirs remain.
	/// </summary>
	[Fact]
	public void APetAtItsTopLevelIsNotFed()
	{
		using (GameHarness game = OpenPets())
		{
			game.Click(Right + "/PageLabels/Page2");
			game.Click(ExpFoodSlot());
			game.Click(Left + "/DiffPageItem/Page2/BtnFeed");
			game.Frames(5);

			Assert.Equal(StringImport.GetText((int)StringLocationEnum.FullPetLvlCannotFeed), game.Label(Center + "/TemporaryInfoBox/Label"));
			Assert.Equal(0, Requests(game, "feedPet"));
			Assert.Equal(5, PlayerItemManager.getPlayerItemCount(50));
		}
	}

	/// <summary>
	/// The evolve page shows the fox's two crystals as "2/2". Evolving replaces the fox: 1001 is
	/// gone, the count stays 2 rather than rising to 3, the new pet shows as Flame Fox at level 1,
	/// and item 55 drops to 0.
	/// </summary>
	[Fact]
	public void EvolvingAPetAtItsTopLevelUsesItsCrystals()
	{
		using (GameHarness game = OpenPets())
		{
			game.Click(Right + "/PageLabels/Page3");
			Assert.Equal("2/2", game.Label(Right + "/PageItems/Item3/DragPanel/GridSlot/Material01/Info/Label"));

			game.Click(Left + "/DiffPageItem/Page3/BtnEvolution");

			Assert.True(game.WaitFor(() => (game.Label(Left + "/PetName") ?? "").Contains("Flame Fox")), "not evolved");
			Assert.Equal("Lv:1", game.Label(Left + "/CurLvl"));
			Assert.Null(PlayerPetManager.Instance().GetPlayerPet(1001));
			Assert.Equal(2, PlayerPetManager.Instance().getPlayerPetCount());
			Assert.Equal(0, PlayerItemManager.getPlayerItemCount(55));
			Assert.Empty(game.Errors);
		}
	}

	// a fighting pet evolved still fights, at the next login too
	[Fact]
	public void AnEvolvedPetKeepsFighting()
	{
		// The fight state must pass from the fox (1001) to its evolved form (3001), and after a
		// restart the first slot still shows the fight mark.
		using (GameHarness game = OpenPets())
		{
			game.Click(Left + "/DiffPageItem/Page1/BtnFight");
			Assert.True(game.WaitFor(() => PlayerPetManager.Instance().GetPlayerPet(1001).isFight == 1), "not in battle");
			game.Click(Right + "/PageLabels/Page3");
			game.Click(Left + "/DiffPageItem/Page3/BtnEvolution");
			Assert.True(game.WaitFor(() => PlayerPetManager.Instance().GetPlayerPet(1001) == null), "not evolved");
			Assert.Equal(1, PlayerPetManager.Instance().GetPlayerPet(3001).isFight);

			game.Restart();
			game.LoginAsGuest();
			ShowPets(game);
			Assert.Equal(1, PlayerPetManager.Instance().GetPlayerPet(3001).isFight);
			Assert.True(game.Shown(Pets + "/PetSlot01/PetInfo/FlashState/IsFight"));
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void APetGoesToBattleRestsAndIsReleased()
	{
		// fox is fetched once and then polled, so its isFight must change on that same object. It
		// goes from 0 to 1 on Fight and back to 0 on Rest, and the slot's IsFight mark follows.
		using (GameHarness game = OpenPets())
		{
			PlayerPet fox = PlayerPetManager.Instance().GetPlayerPet(1001);
			Assert.Equal("Fight", game.Label(Left + "/DiffPageItem/Page1/BtnFight/Label"));
			game.Click(Left + "/DiffPageItem/Page1/BtnFight");
			Assert.True(game.WaitFor(() => fox.isFight == 1), "not in battle");
			Assert.True(game.Shown(Pets + "/PetSlot01/PetInfo/FlashState/IsFight"));
			Assert.True(game.Shown(Left + "/DiffPageItem/Page1/BtnBreak"));
			Assert.Equal("Rest", game.Label(Left + "/DiffPageItem/Page1/BtnBreak/Label"));

			game.Click(Left + "/DiffPageItem/Page1/BtnBreak");
			Assert.True(game.WaitFor(() => fox.isFight == 0), "still in battle");
			Assert.False(game.Shown(Pets + "/PetSlot01/PetInfo/FlashState/IsFight"));

			// Releasing asks first through the message box; only after confirming does the count
			// fall from 2 to 1, the left frame move to the turtle, and the second slot lose its
			// pet info.
			game.Click(Left + "/DiffPageItem/Page1/BtnRelease");
			Assert.Equal("Release pet", game.Label(Center + "/MessageBox/Title"));
			Assert.Equal("Release this pet? It will be gone for good.", game.Label(Center + "/MessageBox/Content"));
			game.Click(Center + "/MessageBox/BtnConfirm");
			Assert.True(game.WaitFor(() => PlayerPetManager.Instance().getPlayerPetCount() == 1), "not released");
			Assert.Contains("Water Turtle", game.Label(Left + "/PetName"));
			Assert.False(game.Shown(Pets + "/PetSlot02/PetInfo"));
			Assert.Empty(game.Errors);
		}
	}

	// with the selected pet released, the feed page opens and the next pet picked shows its model
	[Fact]
	public void AfterTheSelectedPetIsReleasedTheNextOneIsShown()
	{
		// Releasing the turtle while it is selected hides the left frame, since no pet is selected
		// any more.
		using (GameHarness game = OpenPets())
		{
			game.Click(Pets + "/PetSlot02");
			game.Frames(5);
			game.Click(Left + "/DiffPageItem/Page1/BtnRelease");
			game.Click(Center + "/MessageBox/BtnConfirm");
			Assert.True(game.WaitFor(() => PlayerPetManager.Instance().getPlayerPetCount() == 1), "not released");
			Assert.False(game.Shown(Left));

			// The feed page still lists the five elixirs with no pet selected.
			game.Click(Right + "/PageLabels/Page2");
			Assert.Equal("5/1", game.Label(ExpFoodSlot() + "/FoodInfo/Label"));
			game.Click(Right + "/PageLabels/Page1");
			game.Click(Pets + "/PetSlot01");
			game.Frames(5);
			// After picking the fox, the model holder must have exactly one child, that is, one
			// pet model and not a leftover from the released pet.
			GameObject module = GameObject.Find("UIPetModule/Anchor-Center/offset/ModuleItem/Module");
			Assert.NotNull(module);
			Assert.Equal(1, module.transform.childCount);
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void PetSlotsAreBoughtWithGems()
	{
		// The player starts with 10 pet slots: buying 16 gives 26, and buying all 86 closed slots
		// gives 96 in the next test.
		using (GameHarness game = OpenPets())
		{
			const string Options = Center + "/PanelBuyPetSlot/Anchor-Center/offset/SlotBuyUI/BuySlotGrid";
			game.Click(Right + "/PageItems/Item1/DragPanel/SlotTable/SlotBtn");
			// all 86 closed slots cost 66 * 86 / 16 = 354 gems, more than the 100 the player has
			Assert.Equal("[ff0000]354[-]", game.Label(Options + "/BuySlotObj3/BtnBuySlot/Label"));
			Assert.Equal("Cancel", game.Label(Options + "/BuySlotObj1/BtnCancel/Label"));
			game.Click(Options + "/BuySlotObj3/BtnBuySlot");
			// Too few gems leave only a note from string table entry 218, and no BuyPetSlot
			// request is sent.
			Assert.Equal(StringImport.GetText(218), game.Label(Center + "/TemporaryInfoBox/Label"));
			Assert.Equal(0, Requests(game, "BuyPetSlot"));

			// the next 16 slots cost 66
			game.Click(Options + "/BuySlotObj2/BtnBuySlot");
			// Buying the affordable option needs confirming in the message box before the slot
			// count changes.
			game.Click(Center + "/MessageBox/BtnConfirm");
			Assert.True(game.WaitFor(() => Client.getPlayerInfo().getPetSlotCount() == 26), "no slots bought");
			Assert.True(game.Shown(Pets + "/PetSlot26"));
			// The buy panel closes once the slots are bought.
			Assert.False(game.Shown(Center + "/PanelBuyPetSlot"));
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void APetFromAPackageIsViewedOnThePetsScreen()
	{
		// No OpenPets here: the pet comes from package 902 in the storage, so the test starts from
		// the main menu.
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Frames(30);
			// The package arrives with the account data after login, so the test waits for it
			// before opening the storage.
			Assert.True(game.WaitFor(() => PlayerEquipManager.Instance().getPlayerEquip(902) != null), "no pet package");
			PackageStorage.SelectPackage(game, 902);

			game.Click(PackageStorage.Unlock);

			Assert.True(game.WaitFor(() => game.Shown(Center + "/InfoBox/BtnGoView")), "no pet shown");
			Assert.Contains("Fire Fox", game.Label(Center + "/InfoBox/Pet/Name"));
			// Opening the package uses it up (902 is gone) and adds a third pet, shown in
			// PetSlot03 at level 1 once the info box's view button moves to the pets screen.
			Assert.Null(PlayerEquipManager.Instance().getPlayerEquip(902));
			Assert.Equal(3, PlayerPetManager.Instance().getPlayerPetCount());
			game.Click(Center + "/InfoBox/BtnGoView");
			Assert.True(game.Shown(Pets + "/PetSlot03/PetInfo"), "not on the pets screen");
			Assert.Equal("Lv:1", game.Label(Pets + "/PetSlot03/PetInfo/FlashState/PetLvl"));
			Assert.Empty(game.Errors);
		}
	}

	// Job 5: all the closed slots (86) are bought for the gems shown, 66 * 86 / 16.
	[Fact]
	public void AllPetSlotsTakeTheShownGems()
	{
		// With 1100 gems the 354 price shows without the red tag, and buying all 86 slots leaves
		// 1100 - 354 = 746 gems and 10 + 86 = 96 slots.
		using (GameHarness game = OpenPets(true))
		{
			const string Options = Center + "/PanelBuyPetSlot/Anchor-Center/offset/SlotBuyUI/BuySlotGrid";
			const string Gem = "RootOfAllUI/PanelPet/PanelFrame/Anchor-Center/offset/Money/Gem";
			Assert.Equal("1100", game.Label(Gem));
			game.Click(Right + "/PageItems/Item1/DragPanel/SlotTable/SlotBtn");
			Assert.Equal("354", game.Label(Options + "/BuySlotObj3/BtnBuySlot/Label"));
			game.Click(Options + "/BuySlotObj3/BtnBuySlot");
			game.Click(Center + "/MessageBox/BtnConfirm");
			Assert.True(game.WaitFor(() => Client.getPlayerInfo().getPetSlotCount() == 96), "no slots bought");
			Assert.Equal("746", game.Label(Gem));
			Assert.Empty(game.Errors);
		}
	}
}

// Job 6: the runes screen, opened from the workshop (the main menu's workshop button, then its rune page).
public class RuneTests
{
	/// <summary>
	/// UI paths of the runes screen. Slots is the right-hand grid, which lists weapons, runes or
	/// drawings depending on the page picked in MainPages; Holes is the selected weapon's hole
	/// grid.
	/// </summary>
	const string Items = "RootOfAllUI/PanelRune/PanelFrame/Anchor-Center/offset/BaseFrame/RuneItems";
	const string Slots = Items + "/RightFrame/RightPage1/RuneSlots/DragPanel/GridSlot";
	const string MainPages = Items + "/RightFrame/RightPage1/Pages1";
	const string Left = Items + "/LeftFrame";
	const string Holes = Left + "/PageItem1/SelectedEquipItem/NotRetainInfo/HoleAndRuneGrid";
	const string Center = "RootOfAllUI/MsgPanel/Anchor-Center/offset";
	const int Weapon = 901;   // the account's battle axe with a red, a yellow and a blue hole

	// the account's runes: 2001 seven attack runes (red), 2002 two life runes (blue), 2003 a skill rune (yellow),
	// 2004-2006 six good, rare and epic attack runes each
	static GameHarness OpenRunes()
	{
		// Before opening the screen, waits for rune 2001 and three of item 3001, which the tests
		// below use as Roulette Tickets.
		GameHarness game = new GameHarness();
		game.LoginAsGuest();
		game.Frames(30);
		Assert.True(game.WaitFor(() => PlayerRuneMgr.Instance().GetPlayerRune(2001) != null && PlayerItemManager.getPlayerItemCount(3001) == 3), "no runes");
		// The workshop is the third pop menu button; its Page2 opens the runes screen, and the axe
		// is picked before the harness is returned.
		game.Click(GameHarness.MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort03");
		game.Click("RootOfAllUI/PanelWorkShop/PanelFrame/Anchor-Center/offset/BaseItem/ChoosePage/Page2");
		Assert.True(game.Shown(Items), "no runes screen");
		PickAxe(game);
		return game;
	}

	// on the weapons page the player picks the axe with holes
	static void PickAxe(GameHarness game)
	{
		// As in PackageStorage, the slot number is the axe's index in getAllEquipList plus one;
		// Hole3 being shown proves the axe was picked.
		ArrayList equips = new ArrayList();
		PlayerEquipManager.Instance().getAllEquipList(ref equips, 0);
		int slot = equips.IndexOf(PlayerEquipManager.Instance().getPlayerEquip(Weapon)) + 1;
		game.Click(Slots + "/RuneSlot" + slot.ToString("00") + "/Quality");
		Assert.True(game.Shown(Holes + "/Hole3"), "no holes shown");
	}

	// sets the first rune of the list (the attack runes) into the axe's red hole
	static void SetAttackRune(GameHarness game)
	{
		// BtnMosaic opens the setting page (PageItem7), the first listed rune goes onto it, and
		// its own BtnMosaic sends the request. Clicking the info box afterwards closes it, so
		// later clicks reach the screen.
		game.Click(Left + "/PageItem1/BtnMosaic");
		game.Click(Slots + "/RuneSlot01/Quality");
		game.Click(Left + "/PageItem7/MosaicBtns/BtnMosaic");
		Assert.True(game.WaitFor(() => game.Shown(Holes + "/Hole1/RuneItem")), "no rune in the hole");
		game.Click(Center + "/InfoBox");
	}

	/// <summary>
	/// The first attack rune goes onto the setting page as Rune1. A second one is refused with "No
	/// free rune hole.", since the axe's only red hole is already taken by the first.
	/// </summary>
	[Fact]
	public void ARuneSetIntoAHoleShowsInThatHole()
	{
		using (GameHarness game = OpenRunes())
		{
			Assert.False(game.Shown(Holes + "/Hole1/RuneItem"));
			game.Click(Left + "/PageItem1/BtnMosaic");
			game.Click(Slots + "/RuneSlot01/Quality");
			Assert.Equal("Rune1", game.Find(Left + "/PageItem7/BridgeSlot/Item1/BeMoved/Icon").GetComponent<UISprite>().spriteName);
			// a second attack rune finds no free red hole
			game.Click(Slots + "/RuneSlot01/Quality");
			Assert.Equal("No free rune hole.", game.Label(Center + "/TemporaryInfoBox/Label"));

			game.Click(Left + "/PageItem7/MosaicBtns/BtnMosaic");

			Assert.True(game.WaitFor(() => game.Shown(Holes + "/Hole1/RuneItem")), "no rune in the hole");
			Assert.Equal("Rune1", game.Find(Holes + "/Hole1/RuneItem/RuneIcon").GetComponent<UISprite>().spriteName);
			Assert.False(game.Shown(Holes + "/Hole2/RuneItem"));
			// After setting, hole 1 of the axe holds rune 1, hole 2 stays empty, and stack 2001
			// drops from 7 to 6.
			Assert.Equal(1, PlayerEquipManager.Instance().getPlayerEquip(Weapon).getRune(1));
			Assert.Equal(6, PlayerRuneMgr.Instance().GetPlayerRune(2001).count);
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void RemovingARuneTakesATicketAndGivesTheRuneBack()
	{
		// Removing uses the remove page (PageItem8), which asks for one ticket. Afterwards hole 1
		// is empty again (getRune(1) is 0), tickets drop from 3 to 2, and the attack runes return
		// to 7.
		using (GameHarness game = OpenRunes())
		{
			SetAttackRune(game);
			game.Click(Left + "/PageItem1/BtnRemove");
			game.Click(Left + "/PageItem8/BridgeSlot/Item1/BeMoved");
			Assert.Equal("1", game.Label(Items + "/RightFrame/RightPage2/Pages4/SameItem/NeedCount"));

			game.Click(Left + "/PageItem8/RemoveBtns/BtnRemove");

			Assert.True(game.WaitFor(() => game.Shown(Center + "/InfoBox/InherentRuneItem/RuneGrid/Rune1")), "no rune given back");
			Assert.Equal("Rune1", game.Find(Center + "/InfoBox/InherentRuneItem/RuneGrid/Rune1/Icon").GetComponent<UISprite>().spriteName);
			Assert.False(game.Shown(Holes + "/Hole1/RuneItem"));
			Assert.Equal(0, PlayerEquipManager.Instance().getPlayerEquip(Weapon).getRune(1));
			Assert.Equal(2, PlayerItemManager.getPlayerItemCount(3001));
			Assert.Equal(7, PlayerRuneMgr.Instance().GetPlayerRune(2001).count);
			Assert.Empty(game.Errors);
		}
	}

	// the four drawings turn runes of the quality below into their own, Good from Normal up to Legend from Epic
	[Fact]
	public void SixRunesFuseIntoOneOfTheNextQuality()
	{
		// Page3 lists the four drawings in slots 01 to 04. For i = 1 the drawing needs Normal and
		// makes Good; for i = 4 it needs Epic and makes Legend. The last one clicked, the Legend
		// drawing, is the one BtnMake opens.
		using (GameHarness game = OpenRunes())
		{
			game.Click(MainPages + "/Page3");
			string[] qualities = { "Normal", "Good", "Rare", "Epic", "Legend" };
			for (int i = 1; i <= 4; i++)
			{
				game.Click(Slots + "/RuneSlot0" + i + "/Quality");
				Assert.Equal("A " + qualities[i - 1] + " rune", game.Label(Left + "/PageItem3/Items/Require"));
				Assert.Equal("A " + qualities[i] + " rune", game.Label(Left + "/PageItem3/Items/Craft"));
			}
			Assert.Equal("Quick make", game.Label(Left + "/PageItem3/Items/BtnBranch/BtnQuickMake/Label"));
			game.Click(Left + "/PageItem3/Items/BtnBranch/BtnMake");   // the Legend drawing: six epic attack runes
			// Six clicks on the first listed rune put the six epic attack runes on the roulette.
			for (int i = 0; i < 6; i++)
			{
				game.Click(Slots + "/RuneSlot01/Quality");
			}
			// a rune taken off the roulette goes back to the list
			game.Click(Left + "/PageItem5/Roulette/BridgeSlot/Item6/BeMoved");
			// Taking the sixth rune off shows it in the list again as x1; clicking the list puts
			// it back before the result is checked.
			Assert.Equal("x1", game.Label(Slots + "/RuneSlot01/Item/Count"));
			game.Click(Slots + "/RuneSlot01/Quality");
			Assert.Equal("Rune7", game.Find(Left + "/PageItem5/Roulette/CenterItem/Icon").GetComponent<UISprite>().spriteName);

			game.Click(Left + "/PageItem5/BtnMake");

			Assert.True(game.WaitFor(() => game.Shown(Center + "/InfoBox/InherentRuneItem/RuneGrid/Rune1")), "no fused rune");
			Assert.Equal("Rune7", game.Find(Center + "/InfoBox/InherentRuneItem/RuneGrid/Rune1/Icon").GetComponent<UISprite>().spriteName);
			// at the next login the legend rune is there, the epic runes and a ticket gone
			game.Restart();
			game.LoginAsGuest();
			Assert.True(game.WaitFor(() => PlayerRuneMgr.Instance().GetPlayerRuneByRuneID(7) != null), "no legend rune");
			Assert.Null(PlayerRuneMgr.Instance().GetPlayerRune(2006));
			Assert.Equal(2, PlayerItemManager.getPlayerItemCount(3001));
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void ALockedRuneIsNotOfferedForAHole()
	{
		// Locking the attack rune on the runes page (Page2) takes a confirm; afterwards the slot
		// shows the lock mark and the button turns into Unlock.
		using (GameHarness game = OpenRunes())
		{
			game.Click(MainPages + "/Page2");
			game.Click(Slots + "/RuneSlot01/Quality");   // the attack rune
			Assert.Equal("Lock", game.Label(Left + "/PageItem2/Items/BtnLock/Label"));
			game.Click(Left + "/PageItem2/Items/BtnLock");
			game.Click(Center + "/MessageBox/BtnConfirm");
			PlayerRune attack = PlayerRuneMgr.Instance().GetPlayerRune(2001);
			Assert.True(game.WaitFor(() => attack.isLock == 1), "not locked");
			Assert.True(game.Shown(Slots + "/RuneSlot01/Item/IsLock"));
			Assert.True(game.Shown(Left + "/PageItem2/Items/BtnUnLock"));
			Assert.Equal("Unlock", game.Label(Left + "/PageItem2/Items/BtnUnLock/Label"));

			// Back on the weapons page the axe has to be picked again before the setting page can
			// be used.
			game.Click(MainPages + "/Page1");
			PickAxe(game);
			game.Click(Left + "/PageItem1/BtnMosaic");
			game.Click(Slots + "/RuneSlot01/Quality");   // now the first rune is the skill rune: the yellow hole
			// The bridge items follow the axe's holes, so a skill rune lands in Item2, the yellow
			// hole, and Item1, the red one, stays empty.
			Assert.False(game.Shown(Left + "/PageItem7/BridgeSlot/Item1/BeMoved"));
			Assert.True(game.Shown(Left + "/PageItem7/BridgeSlot/Item2/BeMoved"));
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void AMagicCardOpensTheFourthHole()
	{
		// Destroying on PageItem6, after confirming, uses up item 3002 and opens the axe's fourth
		// hole (hole4 becomes 1). The info box and the page are then closed, so Hole4 can be
		// checked in the hole grid.
		using (GameHarness game = OpenRunes())
		{
			Assert.False(game.Shown(Holes + "/Hole4"));
			game.Click(Left + "/PageItem1/BtnDestroy");
			Assert.Equal("Destroy", game.Label(Left + "/PageItem6/BtnDestroy/Label"));
			Assert.Equal("Cancel", game.Label(Left + "/PageItem6/BtnCancel/Label"));
			game.Click(Left + "/PageItem6/BtnDestroy");
			game.Click(Center + "/MessageBox/BtnConfirm");

			PlayerEquip axe = PlayerEquipManager.Instance().getPlayerEquip(Weapon);
			Assert.True(game.WaitFor(() => axe.hole4 == 1 && game.Shown(Center + "/InfoBox/Item")), "no hole opened");
			Assert.Equal(0, PlayerItemManager.getPlayerItemCount(3002));
			game.Click(Center + "/InfoBox");
			game.Click(Left + "/PageItem6/BtnCancel");
			Assert.True(game.Shown(Holes + "/Hole4"));
			Assert.Equal("RuneSlot1", game.Find(Holes + "/Hole4/HoleIcon").GetComponent<UISprite>().spriteName);
			Assert.Empty(game.Errors);
		}
	}

	[Fact]
	public void ARunePackageOpensIntoARune()
	{
		// Package 903 opens into a life rune: stack 2002 goes from 2 to 3 and the package is gone.
		using (GameHarness game = new GameHarness())
		{
			game.LoginAsGuest();
			game.Frames(30);
			Assert.True(game.WaitFor(() => PlayerEquipManager.Instance().getPlayerEquip(903) != null && PlayerRuneMgr.Instance().GetPlayerRune(2002) != null), "no rune package");
			PackageStorage.SelectPackage(game, 903);

			game.Click(PackageStorage.Unlock);

			Assert.True(game.WaitFor(() => game.Shown(Center + "/InfoBox/Rune")), "no rune shown");
			Assert.Equal("Rune2", game.Find(Center + "/InfoBox/Rune/Icon").GetComponent<UISprite>().spriteName);
			Assert.Equal(3, PlayerRuneMgr.Instance().GetPlayerRune(2002).count);
			Assert.Null(PlayerEquipManager.Instance().getPlayerEquip(903));
			Assert.Empty(game.Errors);
		}
	}

	// Make: the runes put on the roulette come off the list once (not again at the ack); the seventh attack rune stays, x1
	[Fact]
	public void TheRuneLeftAfterAFuseStillShows()
	{
		// The first drawing needs Normal runes and makes a Good one. Six of the seven attack runes
		// go on the roulette, so after the fuse stack 2001 holds 1 (x1) and the life runes below
		// still show x2.
		using (GameHarness game = OpenRunes())
		{
			game.Click(MainPages + "/Page3");
			game.Click(Slots + "/RuneSlot01/Quality");   // the Good drawing
			game.Click(Left + "/PageItem3/Items/BtnBranch/BtnMake");
			for (int i = 0; i < 6; i++)
			{
				game.Click(Slots + "/RuneSlot01/Quality");
			}
			game.Click(Left + "/PageItem5/BtnMake");
			Assert.True(game.WaitFor(() => game.Shown(Center + "/InfoBox/InherentRuneItem/RuneGrid/Rune1")), "no fused rune");
			game.Click(Center + "/InfoBox");
			// the runes page lists the seventh attack rune
			game.Click(MainPages + "/Page2");
			Assert.Equal("Rune1", game.Find(Slots + "/RuneSlot01/Item/Icon").GetComponent<UISprite>().spriteName);
			Assert.Equal("x1", game.Label(Slots + "/RuneSlot01/Item/Count"));
			Assert.Equal("x2", game.Label(Slots + "/RuneSlot02/Item/Count"));
			Assert.Equal(1, PlayerRuneMgr.Instance().GetPlayerRune(2001).count);
			Assert.Empty(game.Errors);
		}
	}

	// Quick Make takes six runes off the list at the ack: what the list shows is what the server holds
	[Fact]
	public void QuickMakeLeavesTheRunesTheServerHolds()
	{
		// Quick Make fuses straight from the drawing without the roulette. After it, the client's
		// rune list must match the server's records, both in the number of stacks and in each
		// stack's count.
		using (GameHarness game = OpenRunes())
		{
			game.Click(MainPages + "/Page3");
			game.Click(Slots + "/RuneSlot01/Quality");
			game.Click(Left + "/PageItem3/Items/BtnBranch/BtnQuickMake");
			Assert.True(game.WaitFor(() => game.Shown(Center + "/InfoBox/InherentRuneItem/RuneGrid/Rune1")), "no fused rune");
			game.Click(Center + "/InfoBox");
			ArrayList shown = new ArrayList();
			PlayerRuneMgr.Instance().GetDisplayRuneList(ref shown);
			// The server's rune records are kept per account, under the user ID the client logged
			// in with.
			System.Collections.Generic.List<GameServer.Stand.RuneRecord> held = game.Server.PetRuneAccounts[Client.getPlayerInfo().getUserID()].Runes;
			Assert.Equal(held.Count, shown.Count);
			foreach (GameServer.Stand.RuneRecord rune in held)
			{
				Assert.Equal(rune.Count, PlayerRuneMgr.Instance().GetPlayerRune(rune.Id).count);
			}
			Assert.Empty(game.Errors);
		}
	}

	// Quick Make (which the client sends unchecked) makes nothing and takes nothing with runes not held as many times as it
	// sends them, or without a Roulette Ticket
	[Fact]
	public void QuickMakeWithoutItsRunesOrATicketMakesNothing()
	{
		// The test changes the server's records directly, while the client still holds its own
		// counts. It first leaves one ticket and one rune 2001, then seven runes and no tickets.
		// Each time the runeFuse request is sent, and nothing changes on either side.
		const string quickMake = Left + "/PageItem3/Items/BtnBranch/BtnQuickMake";
		using (GameHarness game = OpenRunes())
		{
			long userID = Client.getPlayerInfo().getUserID();
			GameServer.Stand.TavernShopAccount held = game.Server.TavernShopAccounts[userID];
			GameServer.Stand.RuneRecord rare = game.Server.PetRuneAccounts[userID].Runes.Find(x => x.Id == 2001);
			held.Items[3001] = 1;
			rare.Count = 1;
			game.Click(MainPages + "/Page3");
			game.Click(Slots + "/RuneSlot01/Quality");
			game.Click(quickMake);
			// Ten frames after the request is seen give any reply time to be handled before the
			// counts are checked.
			Assert.True(game.WaitFor(() => game.Seen().Contains("game:runeFuse")));
			game.Frames(10);
			Assert.Equal(1, rare.Count);
			Assert.Equal(1, held.Items[3001]);
			rare.Count = 7;
			held.Items[3001] = 0;
			game.Click(quickMake);
			Assert.True(game.WaitFor(() => game.Seen().FindAll(x => x == "game:runeFuse").Count == 2));
			game.Frames(10);
			// With no ticket no fused rune is shown, and the client's count for 2001 stays 7.
			Assert.False(game.Shown(Center + "/InfoBox/InherentRuneItem/RuneGrid/Rune1"));
			Assert.Equal(7, PlayerRuneMgr.Instance().GetPlayerRune(2001).count);
			// After logging in again, the counts come from the server: seven of 2001, six of 2004
			// and no tickets, so the refused fuse took nothing.
			game.Restart();
			game.LoginAsGuest();
			Assert.True(game.WaitFor(() => PlayerRuneMgr.Instance().GetPlayerRune(2001) != null), "no runes");
			Assert.Equal(7, PlayerRuneMgr.Instance().GetPlayerRune(2001).count);
			Assert.Equal(6, PlayerRuneMgr.Instance().GetPlayerRune(2004).count);
			Assert.Equal(0, PlayerItemManager.getPlayerItemCount(3001));
			Assert.Empty(game.Errors);
		}
	}
}
