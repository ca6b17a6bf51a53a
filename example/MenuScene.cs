using UnityEngine;
using UnityEngine.UI;
using Make = Build;

/// <summary>
/// Scene 1, the menu: the camera, the Canvas with MainMenu and the panels it names, the store (IAP,
/// Store, the video tiles, the pack offers, the opened count), the achievements panel and the effects.
/// </summary>
public static class MenuScene
{
    /// <summary>Store items unlocked by the packs, in IAPModel.RewardProd order (G galaxy, S skin).</summary>
    const string PackItems = "G8 G9 S19 S20 G10 S21 S22 S23 G11 G12 G13 G14 G15 S24 S25";

    public static void Build()
    {
        GameObject cam = Make.Obj("Main Camera", null, "MainCamera");
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);

        GameObject canvas = Make.Obj("Canvas");
        MainMenu menu = canvas.AddComponent<MainMenu>();
        // OpenFB pays its gems only for the button named "0".
        menu.FB = Make.Obj("0", canvas);
        menu.YT = Make.Obj("YT", canvas);
        menu.Gems = Make.Text("GemsText", Make.Obj("Gems", canvas), "0");
        menu.Entered_Name = Make.Text("NameField", canvas);
        menu.PlaceHolderTxt = Make.Text("Placeholder", menu.Entered_Name.gameObject, "Enter Your Name....");
        menu.RedDot = Make.Obj("RedDot", canvas);
        GameObject daily = Make.Obj("DailyReward", canvas);
        menu.RewTimer_Text = Make.Text("RewTimer_Text", daily);
        menu.DailyReward_Ready = Off("DailyReward_Ready", daily);
        menu.DailyReward_NotReady = Make.Obj("DailyReward_NotReady", daily);

        // Panels: the object tagged NoVideo holds the no-video message as its child 0, as DMAD reads it.
        GameObject popups = Make.Obj("Popups", canvas, "NoVideo");
        menu.NoVideo = Off("NoVideo", popups);
        menu.NoInterNet = Off("NoInterNet", popups);
        menu.ExitMenu = Off("ExitMenu", popups);
        menu.RatePopUp = Off("RatePopUp", popups);
        menu.Loading = Off("Loading", popups);
        menu.Setting = Off("Setting", popups);
        menu.MusicButton = Make.Obj("SoundOn", menu.Setting);
        menu.SoundOffButton = Make.Obj("SoundOff", menu.Setting);
        menu.MusicOnBtn = Make.Obj("MusicOn", menu.Setting);
        menu.MusicOffBtn = Make.Obj("MusicOff", menu.Setting);
        menu.FirstLounch = Off("FirstLounch", popups);
        menu.firstRew = Off("firstRew", menu.FirstLounch);
        menu.randRew = Off("randRew", menu.FirstLounch);
        menu.randRew.AddComponent<RandOpen>();
        for (int i = 0; i < 3; i++)
        {
            Off("Gift" + i, menu.randRew);
        }
        // The amount label sits at CoinsAnim/0/1/0.
        menu.CoinsAnim = Off("CoinsAnim", popups);
        GameObject coins = Make.Obj("Coins", menu.CoinsAnim);
        Make.Obj("Icon", coins);
        Make.Text("AmountText", Make.Obj("Amount", coins));
        menu.AchievementBar = Off("AchievementBar", popups);
        Make.Text("BarText", menu.AchievementBar);
        menu.TrophyPar = Make.Obj("TrophyPar", canvas);
        menu.trophypartictext = Make.Text("TrophyText", menu.TrophyPar);
        GameObject trophy = Make.Obj("Trophy", menu.TrophyPar);
        trophy.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        trophy.AddComponent<Animator>();
        trophy.AddComponent<TrophieParticle_Script>().Nailspeed = 300;

        BuildStore(menu);
        BuildAchievements(menu);
        BuildEffects(canvas);
    }

    /// <summary>
    /// IAP (IAPManager, IAPModel) holds the store panel: Store, six item rows under MyContent (two of
    /// galaxies, three of skins, then VidRew), the preview, the pack offers (IAPModel2), OpenCount.
    /// </summary>
    static void BuildStore(MainMenu menu)
    {
        GameObject iapObj = Make.Obj("IAP", menu.gameObject);
        iapObj.AddComponent<IAPManager>();
        IAPModel iap = iapObj.AddComponent<IAPModel>();
        GameObject panel = menu.StorPanel = Off("StorePanel", iapObj);
        Store store = panel.AddComponent<Store>();
        GameObject content = Make.Obj("MyContent", panel);
        store.Glaxies = new GameObject[16];
        store.Skins = new GameObject[27];
        for (int i = 0; i < store.Glaxies.Length; i++)
        {
            store.Glaxies[i] = Item("Galaxy" + i, Row(content, i / 8), "Glaxy", i).gameObject;
        }
        for (int i = 0; i < store.Skins.Length; i++)
        {
            store.Skins[i] = Item("Skin" + i, Row(content, 2 + i / 9), "Skin", i).gameObject;
        }
        WatchVidReward vid = Row(content, 5, "VidRew").AddComponent<WatchVidReward>();
        for (int i = 0; i < 7; i++)
        {
            Item(i.ToString(), vid.gameObject, i % 2 == 0 ? "Glaxy" : "Skin", 1 + i / 2).total = 1 + i / 2;
        }
        // OpenCount skips the last child of each row: a row title closes each row.
        for (int r = 0; r < 6; r++)
        {
            GameObject row = content.transform.GetChild(r).gameObject;
            Make.Text("Title", row, row.name);
        }

        OpenCount count = Make.Obj("OpenCount", panel).AddComponent<OpenCount>();
        count.MyContent = content;
        Make.Obj("Icon", count.gameObject);
        Text open = Make.Text("Count", count.gameObject, "0");

        iap.Thumb = vid.Tumb = Make.Image("Preview", panel, null, false);
        iap.Bonusbtn = vid.BonusBtn = Make.Image("BonusBtn", panel);
        iap.selectbtn = vid.SelectBtn = Make.Image("SelectBtn", panel, null, false);
        Make.Text("Views", vid.SelectBtn.gameObject);
        iap.Buttn = vid.buttn = Off("Buttn", panel);
        for (int i = 0; i < 6; i++)
        {
            Make.Obj(i.ToString(), iap.Buttn);
        }
        IAPModel2 offers = Make.Obj("Packs", panel).AddComponent<IAPModel2>();
        string[] prods = PackItems.Split(' ');
        iap.RewardProd = offers.RewardProd = new GameObject[prods.Length];
        for (int i = 0; i < prods.Length; i++)
        {
            GameObject[] list = prods[i][0] == 'G' ? store.Glaxies : store.Skins;
            iap.RewardProd[i] = list[int.Parse(prods[i].Substring(1))];
        }
        iap.Gems = offers.Gems = menu.Gems;
        iap.open = offers.open = vid.open = open;
        iap.AchievementBar = vid.AchievementBar = menu.AchievementBar;
        vid.NoInterNet = menu.NoInterNet;
    }

    /// <summary>The achievements panel: PlayReward, its preview and the five reward buttons.</summary>
    static void BuildAchievements(MainMenu menu)
    {
        GameObject panel = menu.Achieve = Off("Achieve", menu.gameObject);
        PlayReward play = panel.AddComponent<PlayReward>();
        play.Tumb = Make.Image("Preview", panel, null, false);
        play.Bonusbtn = Make.Image("BonusBtn", panel);
        play.selectbtn = Make.Image("SelectBtn", panel, null, false);
        play.buttn = Off("Buttn", panel);
        play.Gems = menu.Gems;
        foreach (string reward in new[] { "300", "400", "1500", "Glaxy", "Skin" })
        {
            GameObject btn = Make.Obj(reward, panel);
            PlayRevClick click = btn.AddComponent<PlayRevClick>();
            click.Reward = reward;
            click.Id = reward == "Glaxy" ? 7 : reward == "Skin" ? 26 : 0;
            Off("Locked", btn);
            Make.Image("Reward", btn, reward);
        }
    }

    /// <summary>The intro, a turning object, the sparkles, the parallax layers and a click sound.</summary>
    static void BuildEffects(GameObject canvas)
    {
        Make.Obj("Logo", Make.Obj("Intro", canvas)).AddComponent<FirstLounch>();
        Rotate360 spin = Make.Obj("Spinner", canvas).AddComponent<Rotate360>();
        spin.isRotat = true;
        spin.Speed = 0.1f;
        GameObject sparks = Make.Obj("Particles", canvas);
        for (int i = 0; i < 4; i++)
        {
            Off("Spark" + i, sparks);
        }
        sparks.AddComponent<ParticleScript>();
        Parallaxing parallax = Make.Obj("Background").AddComponent<Parallaxing>();
        parallax.backgrounds = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            parallax.backgrounds[i] = Make.Obj("Layer" + i, parallax.gameObject).transform;
            parallax.backgrounds[i].localPosition = new Vector3(0, 0, -1 - i);
        }
        GameObject sound = Make.Obj("ClickSound", canvas);
        sound.AddComponent<AudioSource>();
        sound.AddComponent<PlaySound>();
    }

    /// <summary>A store tile: its Image shows once unlocked; child 0 locked (thumb), child 1 unlocked.</summary>
    static VidClick Item(string name, GameObject row, string reward, int id)
    {
        Image tile = Make.Image(name, row);
        tile.enabled = false;
        Make.Image("Thumb", Make.Obj("Locked", tile.gameObject), reward + id + "Locked");
        Make.Image("Unlocked", tile.gameObject, reward + id, false);
        VidClick click = tile.gameObject.AddComponent<VidClick>();
        click.Reward = reward;
        click.id = click.RewId = id;
        return click;
    }

    /// <summary>Row r of the store content, made when first asked for.</summary>
    static GameObject Row(GameObject content, int r, string name = null)
    {
        return r < content.transform.childCount ? content.transform.GetChild(r).gameObject
            : Make.Obj(name ?? "Row" + r, content);
    }

    static GameObject Off(string name, GameObject parent)
    {
        return Make.Obj(name, parent, null, false);
    }
}
