// The scenes, as the host builds them: one builder per scene name makes the objects the game's code
// finds there, with the project's components, arrays of the sizes the code indexes, tags, colliders,
// prefabs and inspector values. Art is a blank placeholder: Fill gives every single-object field
// left unset a blank object, sprite or clip named after the field. MapHUD stays unregistered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each named scene from code: a registered builder creates the objects, wires the
/// components' fields, and Fill then gives every field the builder left empty a placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every object Obj creates while the current scene is being built. Add clears it before each
    /// build, so Fill only visits the objects of the scene being loaded.
    /// </summary>
    static readonly List<GameObject> made = new List<GameObject>();

    /// <summary>
    /// Must run before the first StandIn.LoadScene; Host.Start calls it just before loading
    /// "Launch", and Program's load command relies on the same registrations.
    /// </summary>
    public static void Register(string serverUrl)
    {
        Add("Launch", Launch);
        // The lambda captures serverUrl, so GameStart gets the leaderboard address each time the
        // scene is loaded, not only at registration.
        Add("GameStart", () => GameStart(serverUrl));
        Add("LoadingHUD", LoadingHUD);
        // Only the object and its component are made here; every public field of StartHUDControl
        // is left for Fill to supply.
        Add("StartHUD", () => Obj("StartHUD").AddComponent<StartHUDControl>());
        Add("LobbyHUD", Lobby);
        // The four level names share one builder, so each of them loads an identical world.
        foreach (string level in new[] { "Level0_0", "Level0_1", "Level0_2", "Level_0_00" }) Add(level, Level);
        Add("BuffTest", BuffTest);
    }

    static void Add(string name, Action build)
    {
        // The delegate runs on every load of the scene, not once, so a reloaded scene gets fresh
        // objects and fresh placeholders.
        StandIn.RegisterScene(name, () =>
        {
            // Without this clear, Fill would revisit objects from earlier scenes and give their
            // still-null fields new children.
            made.Clear();
            build();
            // Fill runs after build, so anything the builder assigned is kept and only null fields
            // get placeholders.
            Fill();
        });
    }

    // ---- the scenes ----

    static void Launch()
    {
        GameObject root = Obj("GameStartLaunch");
        // The splash object is created inactive and handed to GameStartLaunch, which is the only
        // link to it.
        root.AddComponent<GameStartLaunch>().obj = Obj("splash", root, false);
    }

    static void GameStart(string serverUrl)
    {
        GameObject root = Obj("Game");
        // The game's own init starts at StartHUD once this scene is up.
        root.AddComponent<FrameworkInit>().startScene = LoadLevel.SceneName.StartHUD;
        root.AddComponent<GameBean>();
        GameData data = root.AddComponent<GameData>();
        // The data assets are looked up by name through Resources.Load; each field gets whatever
        // that lookup returns.
        data.heroObj = Resources.Load<heroData>("heroData");
        data.levelObj = Resources.Load<levelData>("levelData");
        data.xingObj = Resources.Load<xingData>("xingData");
        data.mingObj = Resources.Load<mingData>("mingData");
        data.renwuObj = Resources.Load<renwuData>("renwuData");
        // Inspector values are set directly; this array has four entries, which is the size the
        // game code reads.
        data.zaixianjiangli = new[] { 1, 3, 5, 10 };
        data.shoujijinbi = 3;
        data.lianxusiwang = 3;
        data.weikanguanggao = 3;
        Music music = root.AddComponent<Music>();
        // The audio source and sound resources sit on children of the root, so they are created
        // and destroyed with it.
        music.MusicSource = Obj("MusicSource", root).AddComponent<AudioSource>();
        music.ss = Obj("SoundRes", root).AddComponent<SoundRes>();
        root.AddComponent<SaveData>();
        GameObject canvas = Canvas("Canvas", root);
        MyTips tips = root.AddComponent<MyTips>();
        // The panel starts inactive; its text is created under it and so is inactive in the
        // hierarchy too, which keeps it out of Host.Find and Host.Live until the panel is shown.
        tips.tipsPanel = Obj("tipsPanel", canvas, false);
        tips.tipsText = Label("tipsText", tips.tipsPanel);
        root.AddComponent<Gold>().goldText = Label("goldText", canvas);
        Shop shop = root.AddComponent<Shop>();
        shop.shopPanel = Obj("shopPanel", canvas, false);
        // Two pages, named page0 and page1, under the inactive shop panel.
        shop.pages = Objs("page", 2, shop.shopPanel);
        root.AddComponent<SdkControl>();
        // In the example this is the loopback URL of the leaderboard server that Program starts,
        // passed down through Host.Start and Register.
        root.AddComponent<MyHttp>().url = serverUrl;
    }

    static void LoadingHUD()
    {
        // The loading screen has no camera; the component sits on the canvas root itself.
        GameObject canvas = Canvas("Canvas");
        LoadingHUDControl loading = canvas.AddComponent<LoadingHUDControl>();
        loading.jindutiao = Img("jindutiao", canvas);
        loading.pig = Img("pig", canvas);
        loading.Tips = Label("Tips", canvas);
    }

    static void Lobby()
    {
        // The lobby camera stands at (0, 6.8, 2.5); it is tagged MainCamera so Camera.main, which
        // Host.ScreenOf uses, finds it.
        GameObject cameraObj = Obj("Camera3D", null, true, 0, 6.8f, 2.5f);
        cameraObj.tag = "MainCamera";
        GameObject canvas = Canvas("Canvas");
        LobbyHUDControl lobby = canvas.AddComponent<LobbyHUDControl>();
        lobby.camera3d = cameraObj.AddComponent<Camera>();
        lobby.mapNameSprite = Sprites("mapName", 3);
        lobby.shoujiSprite = Sprites("shouji", 3);
        lobby.jiesuoMapSprite = Sprites("jiesuoMap", 2);
        lobby.jiIcon = Sprites("jiIcon", 9);
        lobby.paihangBg = Sprites("paihangBg", 2);
        lobby.paihangNum = Sprites("paihangNum", 10);
        lobby.level = Obj("level", canvas);
        lobby.levelObj = new GameObject[3];
        // The three map roots are top-level objects at x 0, 58.9 and 115.1, so map i is at the
        // i-th of those places.
        for (int i = 0; i < 3; i++) lobby.levelObj[i] = Obj("map" + i, null, true, new[] { 0, 58.9f, 115.1f }[i]);
        lobby.kaishi = Obj("kaishi", lobby.level);
        lobby.jiesuo = Obj("jiesuo", lobby.level);
        lobby.jiesuohaixu = Obj("jiesuohaixu", lobby.level);
        lobby.mapName = Img("mapName", lobby.level);
        lobby.mapJiesuoNum = Label("mapJiesuoNum", lobby.jiesuo);
        lobby.mapJiesuoImage = Img("mapJiesuoImage", lobby.jiesuo);
        lobby.shoujiImage = Img("shoujiImage", lobby.level);
        lobby.shoujiText = Label("shoujiText", lobby.level);
        lobby.levelJiantou = Objs("levelJiantou", 2, lobby.level);
        lobby.levelHongdian = Obj("levelHongdian", lobby.level);
        lobby.bottomPanel = Obj("bottomPanel", canvas);
        lobby.pifuHongdian = Obj("pifuHongdian", lobby.bottomPanel);
        lobby.paihangHongdian = Obj("paihangHongdian", lobby.bottomPanel);
        lobby.kelingqu = Obj("kelingqu", lobby.bottomPanel);
        lobby.mingrilingqu = Obj("mingrilingqu", lobby.bottomPanel);
        lobby.lingqutexiao = Obj("lingqutexiao", lobby.bottomPanel);
        // Five objects named lingqujinbi0 to lingqujinbi4; the field takes their transforms, not
        // the objects.
        lobby.lingqutexiao1 = Objs("lingqujinbi", 5, lobby.bottomPanel).Select(g => g.transform).ToArray();
        lobby.dianjipiaojinbi = Img("dianjipiaojinbi", canvas).gameObject;
        // Img leaves the object active, so it is switched off here after creation.
        lobby.dianjipiaojinbi.SetActive(false);
        lobby.shezhiPanel = Obj("shezhiPanel", canvas, false);
        lobby.yinyueOn = Obj("yinyueOn", lobby.shezhiPanel);
        lobby.yinyueOff = Obj("yinyueOff", lobby.shezhiPanel);
        lobby.yinxiaoOn = Obj("yinxiaoOn", lobby.shezhiPanel);
        lobby.yinxiaoOff = Obj("yinxiaoOff", lobby.shezhiPanel);
        lobby.pifuPanel = Obj("pifuPanel", canvas, false);
        lobby.pifuObj = Objs("pifu", 9, lobby.pifuPanel);
        lobby.heroJiantou = Objs("heroJiantou", 2, lobby.pifuPanel);
        lobby.paihangPanel = Obj("paihangPanel", canvas, false);
        lobby.shijie = Objs("shijie", 2, lobby.paihangPanel);
        lobby.wode = Objs("wode", 2, lobby.paihangPanel);
        lobby.nameTextBg = Label("nameTextBg", lobby.paihangPanel);
        lobby.nameText = Label("nameText", lobby.paihangPanel);
        lobby.paihangPrefabsParent = Obj("paihangList", lobby.paihangPanel).transform;
        lobby.paihangScrollbar = Obj("paihangScrollbar", lobby.paihangPanel).AddComponent<Scrollbar>();
        // The row is built once as a prefab; the lobby code receives only the prefab, never a row
        // placed in the scene.
        lobby.paihangPrefabs = PaihangRow();
        lobby.banhao = Obj("banhao", canvas);
        lobby.duihao = Obj("duihao", lobby.banhao);
        lobby.xieyi = Obj("xieyi", lobby.banhao);
        lobby.xieyiPanel = Obj("xieyiPanel", canvas, false);
        // These two objects are children of the canvas, not of any panel, so they start visible.
        lobby.neirongObj = Objs("neirong", 2, canvas);

        HeroScript hero = Obj("HeroScript", canvas).AddComponent<HeroScript>();
        hero.heroTypeSprite = Sprites("heroType", 3);
        hero.buyTypeSprite = Sprites("buyType", 2);
        hero.heroNameSprite = Sprites("heroName", 9);
        hero.buyType = Img("buyType", lobby.pifuPanel);
        hero.heroNameImage = Img("heroName", lobby.pifuPanel);
        hero.heroTypeImage = Img("heroType", lobby.pifuPanel);
        hero.heroPrice = Label("heroPrice", lobby.pifuPanel);
        hero.heroMijiesuo = Label("heroMijiesuo", lobby.pifuPanel);
        // This object is a child of the buyType image's object, not of the panel, and starts
        // inactive.
        hero.yuan = Obj("yuan", hero.buyType.gameObject, false);
        hero.start = Obj("start", lobby.pifuPanel);
        hero.buy = Obj("buy", lobby.pifuPanel);
        hero.Jiesuo = Obj("Jiesuo", lobby.pifuPanel);

        // the models stand where the camera sees them from the lobby (z 2.5) and the hero panel (z 16);
        // their animator controller goes on from Fly to FlyLoop when the fly ends
        GameObject roles = Obj("Roles", null, true, 0, 13, 20);
        RoleSkinCtro skins = roles.AddComponent<RoleSkinCtro>();
        skins.roleSkins = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            // Only Hero0 starts active; each model is at local (0, -10, 0) under Roles, so its
            // world place is (0, 3, 20).
            GameObject model = skins.roleSkins[i] = Obj("Hero" + i, roles, i == 0, 0, -10);
            model.AddComponent<Animator>().Step("Fly", "FlyLoop", 1);
            model.AddComponent<RoleAniCtro>();
            // A solid box, not a trigger, 1 by 2 by 1 centred on the model's origin.
            Box(model, new Vector3(1, 2, 1), false, Vector3.zero);
        }
        Obj("Qiandao", canvas).AddComponent<QiandaoScript>().qiandaoPanel = Obj("qiandaoPanel", canvas, false);
        Obj("KaiguanOpenControl", canvas).AddComponent<KaiguanOpenControl>();
        GameObject mask = Obj("Mask", canvas);
        Obj("MaskAnimation", mask).AddComponent<Animator>();
        // The Animator goes on the child MaskAnimation while EffectBase goes on Mask itself, so
        // the two are on different objects.
        mask.AddComponent<EffectBase>();
    }

    /// <summary>A leaderboard row: 0 the rank digits (an Image with 5 more), 1 the hero icon, 2 the name, 3 the metres, 4 this player's mark.</summary>
    static GameObject PaihangRow()
    {
        // Passing null as the parent makes the row a top-level object before it is turned into a
        // prefab.
        GameObject row = Img("paihangRow", null).gameObject;
        GameObject digits = Img("rank", row).gameObject;
        // Creation order sets the child indices the summary lists, so adding or moving a child
        // here shifts the indices the row's readers rely on.
        for (int i = 0; i < 5; i++) Img("digit" + i, digits);
        Img("icon", row);
        Label("name", row);
        Label("score", row);
        Obj("me", row);
        // The row is handed to StandIn.Prefab only after all its children exist, and its return
        // value is what the lobby stores.
        return StandIn.Prefab(row);
    }

    static void Level()
    {
        // The level camera sits at (0, 3, -10) and is tagged so Camera.main returns it while a
        // level is loaded.
        GameObject cameraObj = Obj("Main Camera", null, true, 0, 3, -10);
        cameraObj.tag = "MainCamera";
        Camera camera = cameraObj.AddComponent<Camera>();
        cameraObj.AddComponent<CameraControl>().gameCam = camera;

        // The player starts at z 3 with the Player tag and a CharacterController for movement.
        GameObject player = Obj("Player", null, true, 0, 0, 3);
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        MyPlayer my = player.AddComponent<MyPlayer>();
        my.speed = 12;
        my.Fly_Time = 1;
        my.X_Aix_Speed = 6;
        my.BBJGravity = 30;
        my.BBJCamera = cameraObj.transform;
        // Nine children named hero0 to hero8, each with its own Animator; ShieldEffect below takes
        // hero0's.
        my.heros = Objs("hero", 9, player);
        foreach (GameObject h in my.heros) h.AddComponent<Animator>();
        my.FangunTX = Obj("FangunTX", player, false);
        my.PlayerDeadCollider = Obj("PlayerDeadCollider", player, false);
        my.PlayerDeadCollider.tag = MyData.Tag.PlayerFallenBox.ToString();
        // A trigger 1 by 0.5 by 1 centred at y 0.25, so it spans y 0 to 0.5 above the player's
        // origin; the object starts inactive.
        Box(my.PlayerDeadCollider, new Vector3(1, 0.5f, 1), true, new Vector3(0, 0.25f, 0));
        // A prefab made by Prefab, so children built under it later also pass through
        // StandIn.Prefab via Obj.
        my.paditx = Prefab("paditx");
        my.paditx.AddComponent<DestroyM>();
        player.AddComponent<ShieldEffect>().animator = my.heros[0].GetComponent<Animator>();
        player.AddComponent<RoleHit>();

        StageManager stage = Obj("StageManager").AddComponent<StageManager>();
        stage.targetCamera = cameraObj.transform;
        stage.target = player.transform;
        // The static map is a scene object at z -3 with length 40; the two entries in maps are
        // prefabs with length 50.
        stage.staticMap = Obj("staticMap", null, true, 0, 0, -3).AddComponent<Map>();
        stage.staticMap.length = 40;
        stage.maps = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            stage.maps[i] = Prefab("map" + i);
            stage.maps[i].AddComponent<Map>().length = 50;
        }
        // The road array is indexed by Road.RoadType; Roads builds one entry per value from 0 to
        // 11.
        stage.roads = Roads();
        stage.prop = Prefab("prop");
        // The prop prefab gets a 1 by 1 by 1 trigger tagged with the DaoJu name; Trigger sets both
        // the tag and the box.
        Trigger(stage.prop, MyData.Tag.DaoJu.ToString(), new Vector3(1, 1, 1));
        stage.shopRole = ShopRole();
        stage.qizi = Prefab("qizi");
        // A box 8 high: by Trigger's rule its centre is at y 3.5, so it spans y -0.5 to 7.5.
        Trigger(stage.qizi, MyData.Tag.Flag.ToString(), new Vector3(0.5f, 8, 8));
        // The label mi is a child of the qizi prefab, so Obj also passes it through
        // StandIn.Prefab.
        stage.qizi.AddComponent<FlagMarkCtro>().distanceText = Label("mi", stage.qizi);
        stage.TaskBoard = Prefab("TaskBoard");
        stage.TaskBoard.tag = "Task";
        // A solid box centred at y 1 with height 2, so it spans y 0 to 2.
        Box(stage.TaskBoard, new Vector3(1, 2, 1), false, new Vector3(0, 1, 0));
        // Three children named type0 to type2 make the taskType array.
        stage.TaskBoard.AddComponent<TaskIndex>().taskType = Objs("type", 3, stage.TaskBoard);
        stage.roadRoot = Obj("roadRoot").transform;
        stage.mapRoot = Obj("mapRoot").transform;
        stage.flagRoot = Obj("flagRoot").transform;
        stage.TaskBoardRoot = Obj("TaskBoardRoot").transform;

        GameObject car = Prefab("car");
        Trigger(car, MyData.Tag.Car.ToString(), new Vector3(2, 1, 2));
        car.AddComponent<CarCtro>();
        // The spawner objects sit at fixed places, x 40 and z 20 for cars and x 70 and z 3 for
        // gunshi, and each holds its prefab.
        Obj("CreatCar", null, true, 40, 0, 20).AddComponent<CreatCar>().car = car;
        GameObject gunshi = Prefab("gunshi");
        Trigger(gunshi, MyData.Tag.gunshi.ToString(), new Vector3(1, 1, 1));
        Obj("CreatGunshi", null, true, 70, 0, 3).AddComponent<CreatGunshi>().gunshi = gunshi;

        GameHUD(camera);
    }

    /// <summary>One prefab per Road.RoadType: plain roads with a coin to pick up (Type00 is a pit), the rest a trap.</summary>
    static GameObject[] Roads()
    {
        // Twelve entries, one per Road.RoadType value from 0 to 11; the name uses the enum name,
        // so road0 becomes "road" plus the name of value 0.
        var roads = new GameObject[12];
        string[] traps = { "BuShouJia", "DianWang", "ShiRenHua", "TanHuang", "TNT", "dici", "penhuo", "shixiang" };
        for (int i = 0; i < roads.Length; i++)
        {
            GameObject go = roads[i] = Prefab("road" + (Road.RoadType)i);
            Road road = go.AddComponent<Road>();
            road.roadType = (Road.RoadType)i;
            // The length comes from BBJShuJu.BBj_DaXiao, indexed by the same i, so that table
            // needs at least twelve entries.
            float length = BBJShuJu.BBj_DaXiao[i];
            // Types 0 to 3 are plain roads and the loop moves on after them; types 4 to 11 fall
            // through to the trap branch.
            if (i < 4)
            {
                road.obstacle = Obj(i == 0 ? "gap" : "obstacle", go, true, 0.5f);
                // The coin is centred on the road: for a length of 6 it stands at x 3, y 1.
                road.attachment = Obj("coin", go, true, length / 2, 1);
                Trigger(road.attachment, MyData.Tag.JiBi.ToString(), new Vector3(0.5f, 0.5f, 1));
                if (i == 0)
                {
                    // Only type 0 gets a gap trigger and JudgePlayerEnter on its obstacle; types 1
                    // to 3 keep a bare obstacle object.
                    Trigger(road.obstacle, MyData.Tag.Gap.ToString(), new Vector3(1, 1, 6));
                    road.obstacle.AddComponent<JudgePlayerEnter>();
                }
                continue;
            }
            // Type i uses traps[i - 4], so type 4 takes "BuShouJia" and type 11 takes "shixiang";
            // that same string is also the trigger's tag.
            GameObject trap = road.obstacle = Obj(traps[i - 4], go, true, 0.5f, 0.5f);
            Trigger(trap, traps[i - 4], new Vector3(1, 1, 6));
            trap.AddComponent<PanDuanQuYu>();
            trap.AddComponent<PengZhuangKuai>();
            // Only four types get extra components here; trap types with no case keep only
            // PanDuanQuYu and PengZhuangKuai.
            switch ((Road.RoadType)i)
            {
                case Road.RoadType.BuShouJia:
                    trap.AddComponent<Animation>();
                    trap.AddComponent<bushoujia>();
                    break;
                case Road.RoadType.DianWang:
                    trap.AddComponent<dianwangdaoju>();
                    break;
                case Road.RoadType.ShiRenHua:
                    trap.AddComponent<Animation>();
                    trap.AddComponent<shirenhuajiguan>();
                    break;
                case Road.RoadType.Penhuo:
                    // Trigger has already tagged the parent; this resets it, so among these two
                    // objects only the inactive child below carries the penhuo tag, while the
                    // parent keeps its trigger box.
                    trap.tag = "Untagged";
                    PenHuo fire = trap.AddComponent<PenHuo>();
                    fire.Penhuo = Obj("Penhuo", trap, false);
                    // The child's trigger is 2 high, so Trigger centres it at y 0.5 and it spans y
                    // -0.5 to 1.5.
                    Trigger(fire.Penhuo, MyData.Tag.penhuo.ToString(), new Vector3(1, 2, 6));
                    fire.Penhuo.AddComponent<PenHuoCollider>();
                    break;
            }
        }
        return roads;
    }

    static ShopRole ShopRole()
    {
        GameObject go = Prefab("shopRole");
        go.tag = "ShopRole";
        // A solid box 1 by 2 by 1 standing on the origin, tagged ShopRole.
        Box(go, new Vector3(1, 2, 1), false, new Vector3(0, 1, 0));
        ShopRole role = go.AddComponent<ShopRole>();
        // Nine children named role0 to role8 as transforms, plus three tips children created
        // inactive.
        role.roles = Objs("role", 9, go).Select(g => g.transform).ToArray();
        role.tips = Objs("tips", 3, go, false);
        return role;
    }

    static void GameHUD(Camera camera)
    {
        GameObject canvas = Canvas("Canvas");
        // The HUD canvas renders against the level camera passed in from Level.
        canvas.GetComponent<Canvas>().worldCamera = camera;
        GameHUDControl hud = canvas.AddComponent<GameHUDControl>();
        hud.yindaoTipsSprite = Sprites("yindaoTips", 4);
        hud.jiesuoIconSprite = Sprites("jiesuoIcon", 9);
        hud.jiesuoInfoSprite = Sprites("jiesuoInfo", 9);
        hud.levelJiesuoIconSprite = Sprites("levelJiesuoIcon", 3);
        hud.renwuTypeSprite = Sprites("renwuType", 3);
        hud.yindaoTips = Img("yindaoTips", canvas);
        hud.shibaiPlane = Obj("shibaiPlane", canvas, false);
        hud.zaixianjiangliTime = Label("zaixianjiangliTime", hud.shibaiPlane);
        hud.shangchuanHongdian = Obj("shangchuanHongdian", hud.shibaiPlane);
        hud.fuhuoPlane = Obj("fuhuoPlane", canvas, false);
        hud.pojiluPlane = Obj("pojiluPlane", canvas, false);
        hud.zaixianjiangliPlane = Obj("zaixianjiangliPlane", canvas, false);
        hud.shuangbeijiangliPlane = Obj("shuangbeijiangliPlane", canvas, false);
        hud.shoujijinbiText = Label("shoujijinbi", hud.shuangbeijiangliPlane);
        hud.shoujijinbix2Text = Label("shoujijinbix2", hud.shuangbeijiangliPlane);
        hud.heroJiesuoPlane = Obj("heroJiesuoPlane", canvas, false);
        hud.jiesuoIconImage = Img("jiesuoIcon", hud.heroJiesuoPlane);
        hud.jiesuoInfoImage = Img("jiesuoInfo", hud.heroJiesuoPlane);
        hud.jiesuoGold = Obj("jiesuoGold", hud.heroJiesuoPlane);
        hud.jiesuoRMB = Obj("jiesuoRMB", hud.heroJiesuoPlane);
        hud.jiesuoPrice = Label("jiesuoPrice", hud.heroJiesuoPlane);
        hud.mianfeiJiesuoPlane = Obj("mianfeiJiesuoPlane", canvas, false);
        hud.levelJiesuoPlane = Obj("levelJiesuoPlane", canvas, false);
        hud.levelJiesuoIconImage = Img("levelJiesuoIcon", hud.levelJiesuoPlane);
        hud.zaixianjiangliPiaojinbi = Objs("piaojinbi", 5, canvas).Select(g => g.transform).ToArray();
        hud.shangchuanPanel = Obj("shangchuanPanel", canvas, false);
        hud.shangcizongchengji = Label("shangcizongchengji", hud.shangchuanPanel);
        hud.shangcipaiming = Label("shangcipaiming", hud.shangchuanPanel);
        hud.bencizongchengji = Label("bencizongchengji", hud.shangchuanPanel);
        hud.renwuBg = Img("renwuBg", canvas);
        hud.miaoText = Label("miao", hud.renwuBg.gameObject);
        hud.miText = Label("mi", hud.renwuBg.gameObject);
        hud.wenziPanel = Obj("wenziPanel", canvas, false);
        // Eight groups; group i gets letters[i] image children, for example group 4 gets zi0 to
        // zi12, and each group object starts inactive.
        int[] letters = { 5, 5, 5, 5, 13, 5, 5, 7 };
        hud.wenziType = new GameObject[letters.Length];
        for (int i = 0; i < letters.Length; i++)
        {
            hud.wenziType[i] = Obj("wenzi" + i, hud.wenziPanel, false);
            for (int j = 0; j < letters[i]; j++) Img("zi" + j, hud.wenziType[i]);
        }
        hud.wenziPanel1 = Obj("wenziPanel1", canvas, false);
        hud.tishiwenzi = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            hud.tishiwenzi[i] = Img("tishiwenzi" + i, hud.wenziPanel1);
            // Img leaves each image active, so each is switched off after creation, inside an
            // already inactive panel.
            hud.tishiwenzi[i].gameObject.SetActive(false);
        }

        PauseScript pause = Obj("Pause", canvas).AddComponent<PauseScript>();
        pause.pausePanel = Obj("pausePanel", canvas, false);
        pause.pauseObj = Obj("pauseObj", pause.pausePanel).transform;
        pause.yinyue = Obj("yinyue", pause.pauseObj.gameObject).AddComponent<Toggle>();
        pause.yinxiao = Obj("yinxiao", pause.pauseObj.gameObject).AddComponent<Toggle>();
        PingjuScript pingju = Obj("Pingju", canvas).AddComponent<PingjuScript>();
        pingju.pingjuPanel = Obj("pingjuPanel", canvas, false);
        pingju.pingjuObj = Obj("pingjuObj", pingju.pingjuPanel).transform;
        Obj("Win", canvas).AddComponent<WinScript>().shengliPanel = Obj("shengliPanel", canvas, false);
        LoseScript lose = Obj("Lose", canvas).AddComponent<LoseScript>();
        lose.shibaiPanel = Obj("shibaiPanel", canvas, false);
        lose.shibaiObj = Obj("shibaiObj", lose.shibaiPanel).transform;
        QiangjinbiScript qiang = Obj("Qiangjinbi", canvas).AddComponent<QiangjinbiScript>();
        qiang.goldPanel = Obj("goldPanel", canvas, false);
        // Each name is looked up with GetField, which finds only public fields; a name without
        // such a field returns null, and SetValue on it throws.
        foreach (string name in new[] { "goldClose", "goldStr1", "goldStr2", "goldStr3", "goldLingqu", "goldQueding", "goldPrice" })
            typeof(QiangjinbiScript).GetField(name).SetValue(qiang, Obj(name, qiang.goldPanel));
        qiang.zhizhen = Img("zhizhen", qiang.goldPanel);
        qiang.goldNumText = Label("goldNum", qiang.goldPanel);
        guanggaoScript ads = Obj("guanggao", canvas).AddComponent<guanggaoScript>();
        // These ad objects are children of the HUD's planes, so they only become visible when
        // those planes are shown.
        ads.fuhuo = Img("fuhuo", hud.fuhuoPlane);
        ads.shipinFuhuo = Obj("shipinFuhuo", hud.fuhuoPlane);
        ads.zaixianjiangliLingqu = Img("zaixianjiangliLingqu", hud.zaixianjiangliPlane);
        ads.zaixianjiangliShipinLingqu = Obj("zaixianjiangliShipinLingqu", hud.zaixianjiangliPlane);
        Obj("Navigation", canvas).AddComponent<NavigationCtro>().navigation = Obj("navigation", canvas);
    }

    static void BuffTest()
    {
        GameObject target = Obj("target");
        target.AddComponent<TestPlayer>();
        // The field is named taget in BuffManager, and this scene sets only that link; Fill
        // supplies the rest.
        Obj("BuffManager").AddComponent<BuffManager>().taget = target;
    }

    // ---- building blocks ----

    static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        // Every object built, including Fill's placeholders, is recorded in made.
        var go = new GameObject(name);
        made.Add(go);
        if (parent != null) go.transform.SetParent(parent.transform);
        // The position is set after parenting, so x, y and z are relative to the parent when there
        // is one.
        go.transform.localPosition = new Vector3(x, y, z);
        // Activation comes last; an inactive object or one under an inactive parent is not active
        // in the hierarchy, and Host.Find, Host.Live and Host.Screen skip it.
        go.SetActive(active);
        // A child made under an object marked as an asset is passed through StandIn.Prefab too, so
        // everything built into a prefab is handled like its root.
        if (parent != null && parent.asset) StandIn.Prefab(go);
        return go;
    }

    static GameObject Prefab(string name) { return StandIn.Prefab(Obj(name)); }

    static GameObject[] Objs(string name, int count, GameObject parent, bool active = true)
    {
        // Objects are named name0 to name(count - 1), all under the same parent with the same
        // active state.
        return Enumerable.Range(0, count).Select(i => Obj(name + i, parent, active)).ToArray();
    }

    static GameObject Canvas(string name, GameObject parent = null)
    {
        GameObject go = Obj(name, parent);
        // Only a Canvas component is added; anything that draws or takes input on it is added by
        // the caller.
        go.AddComponent<Canvas>();
        return go;
    }

    static Text Label(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    static Image Img(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Image>();
    }

    static Sprite[] Sprites(string name, int count)
    {
        // Plain sprites named name0 onward; no object is created, so they are not in made.
        return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
    }

    static void Box(GameObject go, Vector3 size, bool trigger, Vector3 center)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        // The trigger flag decides whether the box only detects entry or also blocks movement.
        box.isTrigger = trigger;
    }

    /// <summary>A trigger box tagged for the player to run into, standing on the ground.</summary>
    static void Trigger(GameObject go, string tag, Vector3 size)
    {
        go.tag = tag;
        // The centre is lifted to y equal to half the height minus 0.5, so the box's bottom is
        // always at local y -0.5: a 1-high box spans -0.5 to 0.5.
        Box(go, size, true, new Vector3(0, size.y / 2 - 0.5f, 0));
    }

    /// <summary>
    /// Gives every single-object field of the game's components that the builder left unset a blank
    /// placeholder named after the field (an inactive object for a GameObject, a child with the
    /// component for a component), and every unset array an empty one, as Unity's inspector would.
    /// </summary>
    static void Fill()
    {
        // Both loops walk copies, because Obj adds to made while Fill runs; the new placeholders
        // are not themselves filled in this pass.
        foreach (GameObject go in made.ToList())
            foreach (Component c in go.components.Where(c => c.GetType().Assembly == typeof(GameData).Assembly).ToList())
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    // Value-type fields box to non-null values and so are never touched; read-only
                    // fields are skipped as well.
                    if (f.GetValue(c) != null || f.IsInitOnly) continue;
                    Type type = f.FieldType;
                    object blank = null;
                    // An unset array becomes empty, never null, so loops over it run zero times.
                    if (type.IsArray) blank = Array.CreateInstance(type.GetElementType(), 0);
                    else if (type == typeof(GameObject)) blank = Obj(f.Name, go, false);
                    else if (type == typeof(Transform)) blank = Obj(f.Name, go).transform;
                    else if (typeof(Component).IsAssignableFrom(type))
                        blank = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Obj(f.Name, go), null);
                    else if (type == typeof(Sprite)) blank = new Sprite { name = f.Name };
                    else if (type == typeof(AudioClip)) blank = new AudioClip { name = f.Name };
                    // Types with no branch above, such as strings, leave blank null, so those
                    // fields stay unset.
                    if (blank != null) f.SetValue(c, blank);
                }
    }
}
