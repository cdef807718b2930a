using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Message;
using UnityEngine;
using Xunit;

// The game's static state is shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The program's start for a test: the server stand-in on free ports, the example host's scenes, the first scene
// loaded against a fresh data folder; the player's taps and typing go in through NGUI as in the example host.
public sealed class GameHarness : IDisposable
{
	/// <summary>
	/// At 30 frames per second of game time, Frames(95) is about 3.17 seconds and Frames(30) is one
	/// second, whatever the wall clock does.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	public readonly GameServer.Stand Server = new GameServer.Stand();
	public readonly List<string> Errors = new List<string>();
	public readonly List<string> ServerLines = new List<string>();
	readonly string mDataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	// guestName: a new account gets this name (plus its user id) and hero 1, so the login goes straight to town;
	// null: a new account has no name and the player names it. finishGuide and mapProgress: the login data's guide
	// steps done and map progress (30 and 2: the main menu shows all its buttons; 0 and 1: a new player's).
	public GameHarness(string guestName = "Hero", int finishGuide = 30, int mapProgress = 2)
	{
		Server.GuestName = guestName;
		Server.FinishGuide = finishGuide;
		Server.MapProgress = mapProgress;
		// Lines are added under the lock that Report takes, so a report never reads the list
		// halfway through an add.
		Server.Output = line => { lock (ServerLines) ServerLines.Add(line); };
		StartServer();
		// Dispose clears these again, so a later harness never finds this one's port.
		Environment.SetEnvironmentVariable("GAME_SERVER_IP", "127.0.0.1");
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", Server.Port.ToString());

		// Both resets come before the folders are set, so the first scene sees these folders.
		Engine.Reset();
		ResetStatics();
		Engine.ResourcesRoot = ResourcesFolder();
		Engine.DataFolder = mDataFolder;
		// Dispose unsubscribes, or this harness would collect the errors of the tests after it.
		Engine.Logged += OnLogged;
		Scenes.Register();
		Engine.LoadScene("Start");
		// One frame so the first scene's objects start before the constructor returns.
		Frames(1);
	}

	// The server list gives the game server's port as an Int16 (ServerInfo.port): free ports below 32768.
	void StartServer()
	{
		System.Random random = new System.Random();
		for (int tries = 0; ; tries++)
		{
			try
			{
				Server.Start(random.Next(20000, 32000));
				return;
			}
			catch (System.Net.Sockets.SocketException)
			{
				// Stop before the next try so a half-started server holds no port. Tries count
				// from 0, so the 22nd failure throws its SocketException into the test.
				Server.Stop();
				if (tries > 20) throw;
			}
		}
	}

	// src/Assets/Resources of this checkout, wherever the tests' build output is
	static string ResourcesFolder([CallerFilePath] string here = "")
	{
		// CallerFilePath is this file's path at build time, tests/Game.Tests/GameHarness.cs. Its
		// folder and two ".." steps reach the checkout's root.
		return Path.Combine(Path.GetDirectoryName(here), "..", "..", "src", "Assets", "Resources");
	}

	void OnLogged(string text, LogType type)
	{
		// Only errors and exceptions fail NoErrors; warnings and plain logs don't.
		if (type == LogType.Error || type == LogType.Exception) lock (Errors) Errors.Add(text);
	}

	// Each frame starts and ends with the network settled (the server stand-in has answered every request and the
	// game's connection has read the answers), as if the server answered at once: a request's replies never straddle
	// two frames and the game's time doesn't run on while the server is busy.
	public void Frames(int count = 1)
	{
		for (int i = 0; i < count; i++)
		{
			Settle();
			Engine.Step(FrameTime);
			Settle();
		}
	}

	void Settle()
	{
		// At most two seconds of waiting. A server that never answers slows each frame but never
		// hangs it, and the frame then runs unsettled.
		DateTime end = DateTime.UtcNow.AddSeconds(2);
		while (!Caught() && DateTime.UtcNow < end) Thread.Sleep(1);
	}

	// the server has answered all the game wrote on its connection and the game has taken in all the answers
	bool Caught()
	{
		int port;
		long written, taken;
		// No traffic figures means not settled. Port 0 means there is no connection to wait for.
		if (!Net.Traffic(out port, out written, out taken)) return false;
		return port == 0 || Server.Caught(port, written, taken);
	}

	// Runs frames (the server answering between them) until the condition holds; false after the given seconds.
	public bool WaitFor(Func<bool> condition, float seconds = 5f)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(seconds);
		// The condition is checked before any frame, so one that already holds costs no frame. The
		// limit is wall-clock time, not game time.
		while (!condition())
		{
			if (DateTime.UtcNow > end) return false;
			Frames(1);
		}
		return true;
	}

	// The requests the server stand-in has read so far ("game:Login"...), taken under its lock.
	public List<string> Seen()
	{
		// A copy, so callers can search it while the server adds to the original.
		lock (Server.Seen) return new List<string>(Server.Seen);
	}

	public GameObject Find(string path)
	{
		return GameObject.Find(path);
	}

	GameObject Need(string path)
	{
		GameObject go = GameObject.Find(path);
		// GameObject.Find sees only active objects, so a hidden object fails here with its path.
		if (go == null) throw new InvalidOperationException("no active object " + path);
		return go;
	}

	// A player's tap on the object (through NGUI's UICamera), then a frame.
	public void Click(string path)
	{
		UICamera.Tap(Need(path));
		Frames(1);
	}

	// Text typed into the object's UIInput, then a frame.
	public void Type(string path, string text)
	{
		UIInput input = Need(path).GetComponent<UIInput>();
		if (input == null) throw new InvalidOperationException(path + " has no UIInput");
		input.text = text;
		Frames(1);
	}

	// A player's tap on a 3D object (the middle of its collider) or a world point: the mouse pressed on its screen point
	// through the main camera for a frame, then released for a frame; the game's scripts cast their rays.
	public void Tap(string path)
	{
		GameObject go = Need(path);
		Collider collider = go.GetComponent<Collider>();
		TapAt(collider != null ? collider.bounds.center : go.transform.position);
	}

	public void TapAt(Vector3 world)
	{
		if (Camera.main == null) throw new InvalidOperationException("no main camera");
		Engine.SetMousePosition(Camera.main.WorldToScreenPoint(world));
		// Pressed for one frame and released for the next, so scripts see a down and an up in
		// separate frames.
		Engine.SetMouseButton(0, true);
		Frames(1);
		Engine.SetMouseButton(0, false);
		Frames(1);
	}

	// What the object's UILabel shows (null when there is no such active object).
	public string Label(string path)
	{
		GameObject go = GameObject.Find(path);
		UILabel label = go != null ? go.GetComponent<UILabel>() : null;
		return label != null ? label.text : null;
	}

	public bool Shown(string path)
	{
		return GameObject.Find(path) != null;
	}

	void ClickWhenShown(string path)
	{
		if (!WaitFor(() => Shown(path))) throw new TimeoutException("not shown: " + path + Report());
		Click(path);
	}

	// From the first scene to the screen that picks the server: the quality choice (asked once), then the platform's Log In.
	public void OpenSelectServer()
	{
		const string quality = "RootOfAllUI/StartSettingQuality/Anchor-Center/offset/Button1";
		const string logIn = "RootOfAllUI/Plaform/Enter";
		if (!WaitFor(() => Shown(quality) || Shown(logIn))) throw new TimeoutException("no login screen" + Report());
		// The quality choice appears only until it has been made once, for example not after a
		// Restart.
		if (Shown(quality)) Click(quality);
		ClickWhenShown(logIn);
		// The server name label is filled only once the server list has answered.
		if (!WaitFor(() => !string.IsNullOrEmpty(Label("RootOfAllUI/SelectServer/Page2/Name"))))
			throw new TimeoutException("no server list" + Report());
	}

	// The guest's whole way in: quality, Log In, the server's Enter, then the main menu with its top bar.
	public void LoginAsGuest()
	{
		OpenSelectServer();
		Click("RootOfAllUI/SelectServer/Page2/Enter");
		if (!WaitFor(() => !string.IsNullOrEmpty(Label(TopBar + "/Name")), 10f))
			throw new TimeoutException("no main menu" + Report());
		Frames(30);	// the hometown's new objects start (the town camera follows the player model)
	}

	public const string MainMenu = "RootOfAllUI/PanelMainMenu";

	// The selected hero raised to at least that level with the tavern's level-up button, as a player does; then back
	// to the main menu.
	public void RaiseHero(int level)
	{
		const string tavern = "RootOfAllUI/PanelTavern";
		Click(MainMenu + "/PanelOther/Anchor-Right/offset/PopItems/BtnGrid/BtnShort02");
		Assert.True(WaitFor(() => Shown(tavern)));
		Config.PlayerHero hero = Config.PlayerHeroManager.Instance().getHero(Client.getSelectedHeroID());
		// Each press waits for the level to pass its value before the press. A hero already at or
		// above the target gets no press.
		while (hero.level < level)
		{
			int was = hero.level;
			Click(tavern + "/PanelOther/Anchor-Center/offset/BaseItem/LeftItem/HeroBuyItem/HeroLevel/BtnUpLevel");
			Assert.True(WaitFor(() => hero.level > was));
		}
		Click(tavern + "/PanelFrame/Anchor-Center/offset/BtnBack");
		Assert.True(WaitFor(() => Shown(TopBar)));
	}
	public const string TopBar = MainMenu + "/PanelFrame/Anchor-Top/offset/GameTopBar";

	// Items bought in the shop as a player does: the top bar's shop button, a page of the welcome grid (Btn1-6), the
	// item's buy button (BtnGold or BtnGem), the batch box's + up to the count and its confirm; then back to the main menu.
	public void BuyInShop(string page, string item, string button, int count)
	{
		const string shop = "RootOfAllUI/PanelShop";
		const string center = shop + "/PanelOther/Anchor-Center/offset";
		const string batch = "RootOfAllUI/MsgPanel/Anchor-Center/offset/BatchBuyBox/Items";
		Click(TopBar + "/BtnShop");
		Assert.True(WaitFor(() => Shown(shop)));
		Click(center + "/ShopDetail/ShopWelcome/ShopWelcomGrid/" + page);
		Click(center + "/DoubleItem/ShopScrollDoublePanel/GridDouble/" + item + "/BuyBtns/" + button);
		// The count goes from 1, so count 3 presses + twice.
		for (int i = 1; i < count; i++) Click(batch + "/BtnAdd");
		Click(batch + "/BtnConfirm");
		Assert.True(WaitFor(() => !Shown(batch)));
		Click(shop + "/PanelFrame/Anchor-Center/offset/ShopBackButton");
		Click(shop + "/PanelFrame/Anchor-Center/offset/ShopBackButton");
		Assert.True(WaitFor(() => Shown(TopBar)));
	}

	string Report()
	{
		// Both locks are held, so errors and server lines come from the same moment.
		lock (Errors) lock (ServerLines)
			return "\nerrors:\n" + string.Join("\n", Errors) + "\nserver:\n" + string.Join("\n", ServerLines);
	}

	// The program quits and starts again on the same device (its PlayerPrefs kept) and the same server.
	public void Restart()
	{
		Net.CloseSocket();
		Net.ClearAllData();
		Engine.Reset();
		ResetStatics();
		Engine.DataFolder = mDataFolder;
		Engine.LoadScene("Start");
		Frames(1);
	}

	// The static fields of the game and its plugins as the program starts, taken before any test runs (lists and
	// tables with their items). The real program starts from them once; each test does: flags such as
	// Client.isSkinChange, the selected hero, the managers with the player's data, delayed calls, NGUI's cameras.
	// Net's connection fields are left to Net.CloseSocket: an old reader thread must not find its number again.
	static readonly List<KeyValuePair<FieldInfo, object>> sStartStatics = new List<KeyValuePair<FieldInfo, object>>();
	static readonly Dictionary<FieldInfo, ArrayList> sStartItems = new Dictionary<FieldInfo, ArrayList>();

	[ModuleInitializer]
	internal static void TakeStartStatics()
	{
		foreach (Assembly assembly in new[] { typeof(Net).Assembly, typeof(UICamera).Assembly })
			foreach (Type type in assembly.GetTypes())
			{
				// Static fields of an open generic type can't be read; GetValue would throw.
				if (type.ContainsGenericParameters) continue;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Constants and readonly fields are never set back.
					if (f.IsLiteral || f.IsInitOnly || (type == typeof(Net) && f.IsPrivate)) continue;
					// Reading the field through reflection runs the type's static initializer
					// first, so the value taken is the initialized one.
					object value = f.GetValue(null);
					sStartStatics.Add(new KeyValuePair<FieldInfo, object>(f, value));
					// Dictionaries are tested before lists. Only the items are taken, not copies
					// of them, so an item changed in place stays changed.
					if (value is IDictionary) sStartItems[f] = new ArrayList(new Hashtable((IDictionary)value));
					else if (value is IList) sStartItems[f] = new ArrayList((IList)value);
				}
			}
	}

	public static void ResetStatics()
	{
		foreach (KeyValuePair<FieldInfo, object> start in sStartStatics)
		{
			// The start object goes back into the field first, then its contents are restored in
			// that same object, for holders of the old reference.
			start.Key.SetValue(null, start.Value);
			ArrayList items;
			if (!sStartItems.TryGetValue(start.Key, out items)) continue;
			if (start.Value is Array)
			{
				// An array can't change length, so the start items are copied back over it in
				// place.
				items.CopyTo((Array)start.Value);
			}
			else if (start.Value is IDictionary)
			{
				IDictionary table = (IDictionary)start.Value;
				table.Clear();
				// The snapshot came from a dictionary, so its keys are distinct and Add can't
				// throw on a duplicate.
				foreach (DictionaryEntry e in items) table.Add(e.Key, e.Value);
			}
			else
			{
				IList list = (IList)start.Value;
				list.Clear();
				foreach (object item in items) list.Add(item);
			}
		}
		// objects the fields' initializers made, changed since
		Client.s_playerInfo = new PlayerInfo();
		Config.GuildMgr.s_viewGuild = new Config.Guild();
	}

	public void Dispose()
	{
		// Unsubscribed first, so teardown's own logs stay out of Errors.
		Engine.Logged -= OnLogged;
		Server.Stop();
		Net.CloseSocket();
		Net.ClearAllData();
		Engine.Reset();
		Environment.SetEnvironmentVariable("GAME_SERVER_IP", null);
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
		// Only IOException is swallowed, such as a file still open. Other failures reach the test.
		try { Directory.Delete(mDataFolder, true); } catch (IOException) { }
	}
}
