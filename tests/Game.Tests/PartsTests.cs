using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Config;
using Message;
using UnityEngine;
using Xunit;

// The parts the jobs stand on, each on its own: the project's scripts over the engine stand-in's frames, its screen
// helpers, Net against a plain listener, the loaders on the shipped files, and the battle's server messages.
// (The storage panel opened through UIPanelMgr and its slots: StorageTests, through the main menu's bag button.)
public class PartsTests : IDisposable
{
	readonly List<string> mErrors = new List<string>();

	public PartsTests()
	{
		Engine.Reset();
		Engine.ResourcesRoot = ResourcesFolder();
		Engine.Logged += OnLogged;
		GameHarness.ResetStatics();	// the program's start: no map loaded, no player's data (tests before may have left theirs)
	}

	public void Dispose()
	{
		Engine.Logged -= OnLogged;
		Net.CloseSocket();
		Net.ClearAllData();
		Engine.Reset();
	}

	void OnLogged(string text, LogType type)
	{
		if (type == LogType.Error || type == LogType.Exception) mErrors.Add(text);
	}

	static string ResourcesFolder([CallerFilePath] string here = "")
	{
		return Path.Combine(Path.GetDirectoryName(here), "..", "..", "src", "Assets", "Resources");
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Step(GameHarness.FrameTime);
	}

	// A server message as ClientHandle.OnMessage reads it: Int16 id, then the fields (floats as Int32 hundredths).
	static void Feed(short id, Action<BinaryWriter> fields)
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter w = new BinaryWriter(stream);
		w.Write(id);
		fields(w);
		byte[] buffer = stream.ToArray();
		int pos = 0;
		ClientHandle.OnMessage(buffer, ref pos);
		Assert.Equal(buffer.Length, pos);
	}

	[Fact]
	public void ProjectScriptsDoTheirJobOverTheEnginesFrames()
	{
		GameObject box = new GameObject("Box");
		GameObject flash = new GameObject("Flash");
		flash.transform.parent = box.transform;
		DelayFun delay = box.AddComponent<DelayFun>();
		delay.obj = flash;
		delay.time = 0.5f;
		delay.funName = DelayFun.DelayFunType.Active;
		GameObject number = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UIRes/Game/Ef3"));   // DestroySelf after 1.5 s

		Frames(1);
		Assert.False(flash.activeSelf);
		Frames(14);
		Assert.False(flash.activeSelf);
		Frames(2);
		Assert.True(flash.activeSelf);
		Assert.True(number != null);
		Frames(30);
		Assert.True(number == null);
		Assert.Null(GameObject.Find("Ef3(Clone)"));
		Assert.True(mErrors.Count == 0, string.Join("\n", mErrors));
	}

	[Fact]
	public void ScreenHelpersChangeWhatTheWidgetsShow()
	{
		GameObject slot = new GameObject("Slot");
		GameObject info = new GameObject("Info");
		info.transform.parent = slot.transform;
		GameObject name = new GameObject("Name");
		name.transform.parent = info.transform;
		UILabel label = name.AddComponent<UILabel>();
		GameObject icon = new GameObject("Icon");
		icon.transform.parent = info.transform;
		UISprite sprite = icon.AddComponent<UISprite>();

		slot.transform.SetLabel("Info/Name", "Iron Hammer");
		slot.transform.SetSprite("Info/Icon", "Hammer1", -1);
		slot.transform.SetSpriteGray("Info/Icon", 1, true);
		Assert.Equal("Iron Hammer", label.text);
		Assert.Equal("Hammer1", sprite.spriteName);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), sprite.color);

		slot.transform.SetSpriteGray("Info/Icon", 1, false);
		slot.transform.SetChildActive("Info/Name", false);
		Assert.Equal(Color.white, sprite.color);
		Assert.False(name.activeSelf);
	}

	[Fact]
	public void NetSendsAServerRequestFramedAndHandsTheReplyToItsHandler()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_IP", "127.0.0.1");
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
		try
		{
			NetSingletonInit settings = new GameObject("NetSingletonInit").AddComponent<NetSingletonInit>();
			settings.enabled = false;	// its Start (the login screens) is not this test's
			settings.InitMainServer();
			Server.buyHero(1, 3);	// sent once connected

			Task<TcpClient> accept = listener.AcceptTcpClientAsync();
			Assert.True(accept.Wait(5000), "Net did not connect");
			using (TcpClient server = accept.Result)
			{
				server.ReceiveTimeout = 5000;
				BinaryReader r = new BinaryReader(server.GetStream());
				Assert.Equal(12, r.ReadInt32());
				Assert.Equal(1980, r.ReadInt16());
				Assert.Equal(55, r.ReadInt16());
				Assert.Equal(1, r.ReadInt32());
				Assert.Equal(3, r.ReadInt32());

				// the server's first answer to a buy: goldGemChanged(gold, gems)
				BinaryWriter w = new BinaryWriter(server.GetStream());
				w.Write(10);
				w.Write((short)165);
				w.Write(71000); w.Write(87);
				w.Flush();
				DateTime end = DateTime.UtcNow.AddSeconds(5);
				while (Client.getPlayerInfo().gem != 87 && DateTime.UtcNow < end) { Thread.Sleep(2); Frames(1); }
			}
			Assert.Equal(71000, Client.getPlayerInfo().money);
			Assert.Equal(87, Client.getPlayerInfo().gem);
			Assert.True(mErrors.Count == 0, string.Join("\n", mErrors));
		}
		finally
		{
			listener.Stop();
			Environment.SetEnvironmentVariable("GAME_SERVER_IP", null);
			Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
		}
	}

	[Fact]
	public void ShippedFilesLoadAndAServerMessageFillsItsManager()
	{
		StringImport.Instance().ImportAllString();
		Assert.Equal("Not enough gold.", StringImport.GetText(219));
		HeroCfg.Instance().OpenHeroCfgCSVFile();
		Hero mage = HeroCfg.Instance().getHero(3);
		Assert.Equal("Mage", mage.name);
		Assert.Equal(45000, mage.goldcost);
		Assert.Equal(450, mage.gemcost);

		// mapBonusInit(index[], type[], item1[], count1[], ... item4[], count4[]): map 2's bonus, items 1 and 2 for
		// heroes 1-2, items 3 and 4 for heroes 3-4
		int[][] arrays = { new[] { 2 }, new[] { 1 }, new[] { 32 }, new[] { 5 }, new[] { 33 }, new[] { 6 }, new[] { 34 }, new[] { 7 }, new[] { 42 }, new[] { 8 } };
		Feed(133, w => { foreach (int[] a in arrays) { w.Write((short)a.Length); foreach (int v in a) w.Write(v); } });
		try
		{
			MapBonus bonus = MapBonusMgr.Instance().GetMapBonus(2);
			Assert.Equal(32, bonus.GetItemID(1, 1));
			Assert.Equal(6, bonus.GetItemCount(2, 2));
			Assert.Equal(42, bonus.GetItemID(3, 2));
			Assert.Equal(7, bonus.GetItemCount(4, 1));
			Assert.Null(MapBonusMgr.Instance().GetMapBonus(1));
		}
		finally
		{
			MapBonusMgr.Instance().UnInitial();	// the server stand-in sends no map bonus: later tests' world map has none
		}
	}

	// BattleTests takes the appearance (97) and the hit points lowered (onHit) through OnMessage from the server
	// stand-in; the server's move (96) only here.
	[Fact]
	public void AnActorAppearsWhereTheServerSaysAndMovesToItsPoint()
	{
		const short id = 7;
		new GameObject("offset").transform.parent = new GameObject("Anchor-CenterIgnorScale").transform;	// where the actors' heads go
		Feed(97, w =>
		{
			byte[] sid = Encoding.UTF8.GetBytes("Goblin");
			w.Write((short)sid.Length); w.Write(sid);
			w.Write(18000); w.Write(id); w.Write((byte)1); w.Write((byte)0);
			w.Write(500); w.Write(300);	// x 5, y 3
			w.Write(0); w.Write(80); w.Write((byte)1); w.Write(0); w.Write(1); w.Write(1);
		});
		GameObject goblin = Client.FindObj(id);
		try
		{
			Assert.Equal("ID_7", goblin.name);
			Assert.Equal(80, goblin.GetComponent<ActorDB>().getHP());
			Assert.Equal(5f, goblin.transform.position.x, 3);
			Assert.Equal(3f, goblin.transform.position.z, 3);
			Frames(2);

			Feed(96, w => { w.Write(id); w.Write(500); w.Write(300); w.Write(800); w.Write(300); });
			Frames(10);
			float x = goblin.transform.position.x;
			Assert.True(x > 5f && x < 8f, "not moving: " + x);
			Frames(60);
			Assert.Equal(8f, goblin.transform.position.x, 1);
			Assert.Equal(3f, goblin.transform.position.z, 1);
			Assert.True(mErrors.Count == 0, string.Join("\n", mErrors));
		}
		finally
		{
			Client.HashRemoveObj(id);
		}
	}
}
