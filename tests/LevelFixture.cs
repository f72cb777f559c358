using System.Reflection;
using GS2;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

// The host's part of a level: the tables, the level chosen as level select chooses it, the scene objects found by name
// and the prefabs the field loads by name (unit models, hit FX, the screens the field opens, "UIGaming").
public static class LevelFixture
{
    public const string Floor = "3255bde4-b2f4-4113-b5dd-01bf50dc1587", Player = "39ceca75-8f40-4511-80c4-f79047d26e4e",
        Stick = "dbe96ef9-27bd-4e50-9472-6e783dd31d04", Spring = "bcdcce96-c825-49b2-b6fa-330bdb5e0e7a";

    // Sets GameGlobal.CurrentLevelID/GameMode for levelId (as SelectLevelUI does) and builds everything the engine would
    // have: "Main Camera", "role001_light", "Client" (GS2GameLauncher), the registered prefabs. The field is not loaded.
    public static LevelDataCsv Build(int levelId)
    {
        GameDataLoader.LoadAll();
        LevelResManager.inst = null; // session state of an earlier test (app restart)
        GameGlobal.DeadLevel = GameGlobal.DeadNum = 0;
        GameGlobal.isOpenNewLevel = false;
        GameGlobal.CurrentLevelID = levelId;
        LevelDataCsv row = LevelDataMgr.instance.GetCurentLevelCsvData();
        GameGlobal.GameMode = row.Mode;

        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<DepthOfFieldDeprecated>();
        cam.AddComponent<FastMobileBloom>();
        Prefabs.Child(new GameObject("role001_light"), "Light");
        new GameObject("Client").AddComponent<GS2GameLauncher>().enabled = false; // its flags only, not the game's start

        foreach (string map in new[] { "LevelMap01", "LevelMap02", "LevelMap03" }) MakeFloor(map);
        MakePlayer();
        var stick = UnityHost.NewPrefab("VariableJoystickAss");
        stick.AddComponent<RectTransform>();
        var joystick = Prefabs.Add(stick, typeof(FloatingJoystick));
        foreach (string field in new[] { "background", "handle" }) // the stand-in base's serialized fields
            typeof(Joystick).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(joystick, Prefabs.Child(stick, field, typeof(RectTransform)).GetComponent<RectTransform>());
        stick.transform.Find("background").GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
        UnityHost.RegisterPrefab("VariableJoystickAss", stick);
        var spring = UnityHost.NewPrefab("Spring");
        Prefabs.Add(spring, typeof(SoundHelp)).GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("spring");
        Prefabs.Child(spring, "model", typeof(Animator));
        UnityHost.RegisterPrefab("Spring", spring);
        foreach (string fx in new[] { "Compose", "Bossbomb" }) UnityHost.RegisterPrefab(fx, UnityHost.NewPrefab(fx));
        UnityHost.RegisterPrefab("CellExpolde", Prefabs.Make<CellExpolde>("CellExpolde").gameObject);
        var frame = UnityHost.NewPrefab("CellExpoldeFrame");
        frame.tag = "BombFrame";
        frame.AddComponent<BoxCollider>();
        UnityHost.RegisterPrefab("CellExpoldeFrame", frame);

        MakeScreens();
        return row;
    }

    // Opens "UIGaming" as SelectLevelUI.OnStart does (its Start runs on the next frame).
    public static GamingUI Gaming()
    {
        return Object.Instantiate(Resources.Load<GameObject>("UIGaming")).GetComponent<GamingUI>();
    }

    // The first unit of config pName on the field, or null.
    public static Unit Find(string pName)
    {
        return SingletonBehaviour<FieldManager>.Instance.units.Find(u => u.unitPName == pName);
    }

    static void MakeFloor(string name)
    {
        var floor = UnityHost.NewPrefab(name);
        var bar = Prefabs.Child(floor, "CubeBar(Clone)", typeof(SoundHelp), typeof(Animation));
        Prefabs.Clips(bar.GetComponent<Animation>(), "gameEnd");
        bar.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("gameEnd");
        if (name == "LevelMap03")
        {
            var boss = Prefabs.Child(floor, "boss_001", typeof(Animation), typeof(MeshCollider));
            Prefabs.Clips(boss.GetComponent<Animation>(), "boss_die");
            var bombs = Prefabs.Child(floor, "RandomBombTrans", typeof(RandomPlace)).GetComponent<RandomPlace>();
            bombs.PartObj.AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        }
        UnityHost.RegisterPrefab(name, floor);
    }

    // Actor of the player unit: body 0 (mesh 0/m), 1 (mesh 1/m/mm), 2, blades 3 and 4 (mesh x/m), light 5; a collider.
    static void MakePlayer()
    {
        var player = UnityHost.NewPrefab("Player");
        foreach (string mesh in new[] { "0/m", "1/m/mm", "2/m", "3/m", "4/m" }) Prefabs.Child(player, mesh, typeof(MeshRenderer));
        Prefabs.Child(player, "5");
        player.AddComponent<SphereCollider>();
        Prefabs.Add(player, typeof(PlayerModelCtrl));
        ((Behaviour)Prefabs.Add(player, typeof(TrackRecord))).enabled = false;
        UnityHost.RegisterPrefab("Player", player);
    }

    static void MakeScreens()
    {
        var gaming = Prefabs.Make<GamingUI>("UIGaming");
        Prefabs.Clips(gaming.ani, "beforeStart");
        Prefabs.Clips(gaming.HitAni, "hit");
        Prefabs.Clips(gaming.perfectAni, "perfect_show", "perfect_add", "perfect_disappear");
        Prefabs.Child(gaming.ItemObj, "green");
        Prefabs.Child(gaming.Hhu.HeartItem, "full");
        Prefabs.Clips((Animation)Prefabs.Add(gaming.EliminateNumText.gameObject, typeof(Animation)), "Condition");
        Prefabs.Add(gaming.HeartBeatObj, typeof(SoundAutoHelp));
        foreach (FieldInfo f in typeof(VoiceMgr).GetFields()) f.SetValue(gaming.voiceMgr, Resources.Load<AudioClip>(f.Name));
        foreach (AudioSource a in gaming.GetComponentsInChildren<AudioSource>(true)) a.clip = a.clip ?? Resources.Load<AudioClip>(a.name);

        var success = Prefabs.Make<SuccessUI>("UISuccess");
        Prefabs.Child(success.gameObject, "newbest");
        Prefabs.Child(success.gameObject, "RewardNum", typeof(RectTransform), typeof(Animation), typeof(SoundHelp));
        Prefabs.Child(success.successUiSlotSlider.gameObject, "Image", typeof(Image));
        success.successUiSlotSlider.name = "SlotSlider";

        Prefabs.Make<AdActivateUI>("AdActivateUI");
        Prefabs.Make<SpecialAdUI>("SpecialAdUI");
        for (int i = 1; i <= 4; i++)
        {
            var tutorial = Prefabs.Make<TutorialUI>("TutorialUI" + i);
            var page = Prefabs.Child(tutorial.gameObject, "page");
            page.AddComponent<TutorialItem>().tu = tutorial;
            Prefabs.Add(page, typeof(TutorialItem));
        }
    }
}
