// The game's scene, built in code as Unity would load it from the scene file, and the kit's test screen.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    static List<GameObject> roots;

    // Roots stay inactive until the whole scene is wired, so each Awake sees its fields set.
    static GameObject Make(string name, Transform parent = null, params System.Type[] types)
    {
        GameObject go = new GameObject(name, types);
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add(go);
        }
        else
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent, typeof(RectTransform)).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Screen(string name, Transform canvas)
    {
        GameObject screen = Make(name, canvas, typeof(RectTransform));
        screen.SetActive(false);
        return screen;
    }

    static CoinUnit Coin(Transform parent)
    {
        CoinUnit coin = Make("Coin", parent, typeof(RectTransform)).AddComponent<CoinUnit>();
        coin.coinText = coin.gameObject.AddComponent<Text>();
        return coin;
    }

    // A new load starts from nothing, as a fresh start of the app does.
    static void Begin()
    {
        foreach (GameObject old in Resources.FindObjectsOfTypeAll<GameObject>())
            Object.DestroyImmediate(old);
        roots = new List<GameObject>();
    }

    static void Activate()
    {
        foreach (GameObject root in roots)
            root.SetActive(true);
    }

    public static void LoadTest()
    {
        Begin();
        Make("test").AddComponent<test>();
        Activate();
    }

    public static void Load()
    {
        Begin();
        GameObject ctrlObject = Make("GameCtrl");
        SJGameCtrl ctrl = ctrlObject.AddComponent<SJGameCtrl>();
        ctrl.nameCreater = ctrlObject.AddComponent<NameCreater>();
        ctrl.players = new List<SJPlayer>();
        ctrl.Colors = new List<Color>();
        ctrl.transforms = new List<Transform>();

        GameObject ground = Make("Ground");
        ground.layer = 9;
        GameObject wall = Make("Wall");
        wall.layer = 10;
        wall.transform.position = new Vector3(0, 0, 10);
        GameObject killZone = Make("KillZone");
        killZone.layer = 12;
        killZone.transform.position = new Vector3(0, -5, 0);
        foreach (GameObject solid in new[] { ground, wall, killZone })
            solid.AddComponent<Collider>();

        Transform center = Make("Center").transform;
        Transform playerRoot = Make("Players").transform;
        Transform spawns = Make("Spawns").transform;
        Material blank = new Material { name = "blank" };
        for (int i = 0; i < 10; i++)
        {
            Transform spawn = Make("Spawn" + i, spawns).transform;
            spawn.position = new Vector3(5 * Mathf.Cos(i * 36 * Mathf.Deg2Rad), 0, 5 * Mathf.Sin(i * 36 * Mathf.Deg2Rad));
            ctrl.transforms.Add(spawn);
            ctrl.Colors.Add(new Color(i / 9f, 1 - i / 9f, 0.5f));
            ctrl.players.Add(Fighter(i, playerRoot, center, blank));
        }

        GameObject cameraObject = Make("Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>();
        cameraObject.transform.position = new Vector3(0, 20, 0);
        cameraObject.AddComponent<SJCameraCtrl>().FollowTarget = ctrl.players[0].transform;

        GameObject audioObject = Make("AudioManager");
        AudioManager audio = audioObject.AddComponent<AudioManager>();
        audio.source = audioObject.AddComponent<AudioSource>();
        audio.clips = new AudioClip[7];
        for (int i = 0; i < audio.clips.Length; i++)
            audio.clips[i] = new AudioClip { name = "sound" + i };

        GameObject canvasObject = Make("Canvas", null, typeof(RectTransform));
        RectTransform canvasRect = (RectTransform)canvasObject.transform;
        canvasRect.sizeDelta = new Vector2(720, 1280);
        canvasRect.position = new Vector3(360, 640, 0);

        GameObject title = Screen("Title", canvasRect);
        CoinUnit mainCoin = Coin(title.transform);

        GameObject gameScreen = Screen("Game", canvasRect);
        GameScene game = gameScreen.AddComponent<GameScene>();
        Transform gameRoot = gameScreen.transform;
        game.canvas = canvasObject.AddComponent<Canvas>();
        game.canvasRect = canvasRect;
        game.uicam = Make("UICamera").AddComponent<Camera>();
        game.killCount = Label("KillCount", gameRoot, "");
        game.TeachCG = Label("Teach", gameRoot, "").gameObject.AddComponent<CanvasGroup>();
        game.startCroot = Make("Countdown", gameRoot, typeof(RectTransform));
        game.startCount = new GameObject[3];
        for (int i = 0; i < 3; i++)
            game.startCount[i] = Label((i + 1).ToString(), game.startCroot.transform, (i + 1).ToString()).gameObject;
        game.leftCroot = Make("Left", gameRoot, typeof(RectTransform));
        game.killRoot = Make("Kill", gameRoot, typeof(RectTransform));
        game.killRoot.SetActive(false);
        game.aName = Label("A", game.killRoot.transform, "");
        game.bName = Label("B", game.killRoot.transform, "");
        game.SizeUp = Label("SizeUp", gameRoot, "SIZE UP").gameObject;
        game.SizeUp.SetActive(false);
        game.qiliRoot = Make("Strength", gameRoot, typeof(RectTransform));
        game.qiliImage = game.qiliRoot.AddComponent<Image>();
        game.qiliImage.fillAmount = 0;
        game.qiliRoot.SetActive(false);

        GameObject shopObject = Screen("Shop", canvasRect);
        ShopScene shop = shopObject.AddComponent<ShopScene>();
        shop.coinUnit = Coin(shopObject.transform);
        shop.mainScenecoinUnit = mainCoin;
        shop.RemoveAdBtn = Label("RemoveAd", shopObject.transform, "去除广告").gameObject;

        GameObject rateObject = Screen("Rate", canvasRect);
        RateScene rate = rateObject.AddComponent<RateScene>();
        rate.Tran_Board = Make("Board", rateObject.transform, typeof(RectTransform)).transform;

        GameObject finish = Screen("Finish", canvasRect);

        SceneManager scenes = Make("SceneManager").AddComponent<SceneManager>();
        scenes.scenes = new SceneCtrl[] { title.AddComponent<SceneCtrl>(), game, shop, rate, finish.AddComponent<SceneCtrl>() };
        Activate();
    }

    static SJPlayer Fighter(int index, Transform playerRoot, Transform center, Material blank)
    {
        GameObject go = Make("Player" + index, playerRoot);
        go.layer = 11;
        go.SetActive(false);
        SJPlayer player = go.AddComponent<SJPlayer>();
        player.isOpponent = index != 0;
        player.PlayerRig = go.AddComponent<Rigidbody>();
        player.PlayerRig.constraints = RigidbodyConstraints.FreezePositionY;
        player.m_collider = go.AddComponent<Collider>();
        player.m_animator = go.AddComponent<Animator>();
        player.m_material = blank;
        player.RoleTran = Make("Model", go.transform).transform;
        player.RoleTran.gameObject.AddComponent<SkinnedMeshRenderer>();
        player.NeedAttack = Make("NeedAttack", go.transform);
        player.NeedAttack.AddComponent<NeedAttack>().player = player;
        player.CheckAttack = Make("CheckAttack", go.transform);
        player.CheckAttack.AddComponent<CheckAttack>().player = player;
        player.CheckAttack.SetActive(false);
        player.AttackPoint = Make("AttackPoint", go.transform).transform;
        player.AttackPoint.localPosition = new Vector3(0, 1, 1);
        player.nameText = Label("Name", go.transform, "");
        GameObject shield = Make("Shield", go.transform);
        shield.SetActive(false);
        player.hudunCount = Label("Count", shield.transform, "");
        player.midPoint = center;
        player.playerRoot = playerRoot;
        return player;
    }
}
