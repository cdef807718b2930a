// The scenes of the build, made in code with the objects the scripts look up (Unity loads them from scene files).
using UnityEngine;

public static class Scenes
{
    // The build's scene list: 0 the start, 1 the hometown, then map n at index n + 1
    // (Download.LoadLevelAsync), named by the map table's file name; then the hero choice; the special maps
    // (id Download.PVPMapID = 62 and up, by LoadLevelAsync's formula: with the map table listing every id, they are
    // the build's last scenes) come last.
    public static void Register()
    {
        Engine.RegisterScene("Start", BuildStart);
        Engine.RegisterScene("Hometown", BuildHometown);
        Config.MapDataMgr maps = Config.MapDataMgr.Instance();
        for (int i = 0; i < maps.GetMapCount(); i++)
        {
            Config.MapData map = maps.GetMapDataByIndex(i);
            if (map.id < Download.PVPMapID) Engine.RegisterScene(map.fileName.Replace(".unity", ""), BuildMap);
        }
        Engine.RegisterScene("SelectHero", BuildSelectHero);
        for (int i = 0; i < maps.GetMapCount(); i++)
        {
            Config.MapData map = maps.GetMapDataByIndex(i);
            if (map.id >= Download.PVPMapID) Engine.RegisterScene(map.fileName.Replace(".unity", ""), BuildMap);
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    // Scene 0: the UI root (its camera, the message panel's anchors, where MessageBox puts boxes, and RootFunction, which
    // notes the items got) and the object holding PlatformAPI and NetSingletonInit, which start the game, load its tables
    // and open the login screens.
    static void BuildStart()
    {
        GameObject root = Child(null, "RootOfAllUI");
        root.AddComponent<RootFunction>();
        GameObject camera = Child(root, "Camera");
        Camera cam = camera.AddComponent<Camera>();
        cam.orthographic = true;
        camera.AddComponent<UICamera>();
        GameObject msgPanel = Child(root, "MsgPanel");
        msgPanel.AddComponent<UIPanel>();
        foreach (string side in new[] { "Anchor-Center", "Anchor-Right", "Anchor-Left" })
        {
            GameObject anchor = Child(msgPanel, side);
            anchor.AddComponent<UIAnchor>().uiCamera = cam;
            Child(anchor, "offset");
        }

        // Built inactive and then switched on, as a scene loads: every Awake sees the fields set.
        GameObject main = Child(null, "UIMainScence_1");
        main.SetActive(false);
        main.AddComponent<PlatformAPI>();
        main.AddComponent<NetSingletonInit>().uiRoot = root;
        main.SetActive(true);
    }

    static GameObject MainCamera(GameObject parent)
    {
        GameObject camera = Child(parent, "Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        return camera;
    }

    // Scene 1: the hometown (UIRootLoad opens the main menu in the UI root; the player appears at StartPos).
    static void BuildHometown()
    {
        GameObject scene = Child(null, "UIMainScence");
        scene.SetActive(false);
        scene.AddComponent<UIRootLoad>();
        MainCamera(scene).AddComponent<MainScenceDrag>();
        Child(Child(scene, "Lights"), "Directional light Main").AddComponent<Light>();
        // the fountain near the start: walking up to it shows its button, which opens the pool gamble (ClickPool)
        GameObject pool = Child(scene, "Pool");
        pool.transform.position = new Vector3(1f, 0f, 1f);
        pool.AddComponent<ClickPool>();
        Child(pool, "PoolPos");
        scene.SetActive(true);
        GameObject startPos = Child(null, "StartPos");
        startPos.AddComponent<MainScenceSetting>();
        Child(startPos, "Pos1");
    }

    // A map: its camera, AutoLevel (switches the client out of offline play: the player is the server's hero; without
    // NetSingletonInit beside it, it then goes), the level root with its sound (a SoundEeffect: the first one starts
    // the AudioManager), the players' starts (tagged Player: Client.InitHero turns the hero as the start of its side
    // on a PVP map, blue 1 and red 2, and as the first on the others) and the battle screen (Prefab/PanelBattle) in the
    // UI root as "Panel"; actors come from the server's answers.
    static void BuildMap()
    {
        MainCamera(null);
        Child(null, "AutoLevel").AddComponent<AutoLevel>();
        GameObject level = Child(null, "Level");
        SoundEeffect sound = Child(level, "Sound").AddComponent<SoundEeffect>();
        sound.type = SoundAnimType.normal;
        sound.isRelateDis = false;
        Child(null, "PlayerStart").tag = "Player";
        GameObject red = Child(null, "PlayerStart2");
        red.tag = "Player";
        red.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        // the ground the player taps to move (K17Tools.CountRayHitPoint: layer Default), its top at y = 0
        BoxCollider ground = Child(level, "Ground").AddComponent<BoxCollider>();
        ground.center = new Vector3(0f, -0.5f, 0f);
        ground.size = new Vector3(500f, 1f, 500f);
        GameObject root = GameObject.Find("RootOfAllUI");
        if (root != null)
        {
            GameObject hud = (GameObject)Object.Instantiate(Resources.Load("Prefab/PanelBattle"));
            hud.name = "Panel";
            hud.transform.parent = root.transform;
        }
    }

    // The hero choice after naming a new player: the heroes' models (a tap on the one named by its hero id picks it:
    // SelectHero casts a ray from the main camera; they stand in a row before it), the cameras and the scene that
    // UIChooseHeroUpdate switches, and the tip over the UI root.
    static void BuildSelectHero()
    {
        MainCamera(null).transform.position = new Vector3(0f, 1f, 0f);
        GameObject heroRoot = Child(null, "HeroRoot");
        Child(heroRoot, "Camera1").AddComponent<Camera>();
        GameObject camera2 = Child(heroRoot, "Camera2");
        camera2.AddComponent<K17Movie>();
        camera2.SetActive(false);
        for (int id = 1; id <= 4; id++) Child(heroRoot, "Hero_" + id).SetActive(false);
        GameObject scene = Child(null, "scene");
        for (int id = 1; id <= 4; id++)
        {
            GameObject hero = Child(scene, id.ToString());
            hero.transform.position = new Vector3(id * 2f - 5f, 0f, 10f);
            BoxCollider box = hero.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = new Vector3(1f, 2f, 1f);
        }
        if (Message.Client.s_uiRoot != null) Child(Message.Client.s_uiRoot, "HeroChooseTips");
        Child(null, "SelectHero").AddComponent<SelectHero>();
    }
}
