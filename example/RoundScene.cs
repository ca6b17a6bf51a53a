using UnityEngine;
using UnityEngine.UI;
using B = Build;

/// <summary>
/// Scene 2 (round). The camera sits at the origin, so world units are screen points: the arena is
/// the rectangle (0, 0)-(800, 480), the player starts in its middle, stars lie in a 5 x 4 grid
/// around it, and the pickups sit in the gaps, none touching the player at start.
/// </summary>
public static class RoundScene
{
    const float W = 800f, H = 480f;
    const float BodySize = 50f, SenseRadius = 60f, StarSize = 16f;

    /// <summary>Builds the round: camera, bounds, HUD canvas with StartGame, arena, enemy prefab.</summary>
    public static void Build()
    {
        Sprite[] skins = Sprites("skin", 27);
        Sprite[] galaxies = Sprites("galaxy", 16);

        // The canvas and StartGame come first, so StartGame.Start switches the mode panels
        // (timer, leaderboard, pie chart), which are built inactive, before any of them starts.
        GameObject canvas = B.Obj("Canvas");
        StartGame sg = canvas.AddComponent<StartGame>();

        GameObject camObj = At("Main Camera", null, 0, 0, "MainCamera");
        camObj.transform.position = new Vector3(0, 0, -10);
        Camera cam = camObj.AddComponent<Camera>();
        cam.nearClipPlane = 0.3f;
        cam.fieldOfView = 60f;

        GameObject[] bounds =
        {
            At("Xmin", null, 0, H / 2), At("Xmax", null, W, H / 2),
            At("YMin", null, W / 2, 0), At("YMax", null, W / 2, H)
        };

        // Arena: every collider has a parent (team-mode EnemyCollision reads other.transform.parent).
        GameObject game = B.Obj("Game");
        GameObject glaxy = B.Obj("Glaxy", game);
        B.Image("Layer0", glaxy, "galaxy0");
        B.Image("Layer1", glaxy, "galaxy0");

        GameObject stars = B.Obj("Stars", game);
        float[] xs = { 80, 240, 400, 560, 720 }, ys = { 60, 160, 320, 420 };
        foreach (float y in ys)
        {
            foreach (float x in xs)
            {
                GameObject s = At("Star", stars, x, y, "Star");
                s.AddComponent<Image>().sprite = B.Sprite("star");
                Box(s, StarSize);
            }
        }

        GameObject bonus = Pickup("Bonus", game, W / 2, 100, 15, "Bonus");
        Enemy be = bonus.AddComponent<Enemy>();
        be.isBonus = true;
        be.canDestroy = true;
        be.velocidadMax = 20f;

        GameObject red = Pickup("Red", game, 640, H / 2, 20, "Enemy");
        red.transform.localScale = new Vector3(3, 3, 1);
        red.AddComponent<GiantRed>();
        Pickup("SuperNova", game, 160, H / 2, 40, "SuperNova");
        GameObject split = Pickup("Split", game, W / 2, 380, 15, "Split");

        GameObject spawns = B.Obj("SpawnPoints", game);
        GameObject[] playerpos = { At("Spawn0", spawns, W / 2, H / 2), At("Spawn1", spawns, 300, H / 2), At("Spawn2", spawns, 500, H / 2) };

        // The player: Move and DragObj step 3 units a frame (150 per second).
        GameObject player = Blob("Player", game, skins[0]);
        player.transform.localPosition = new Vector3(W / 2, H / 2, 0);
        Move move = player.AddComponent<Move>();
        move.Speed = 150f;
        move.canDestroy = true;
        player.AddComponent<DragObj>().Speed = 3f;
        StarCollision sc = player.transform.GetChild(0).gameObject.AddComponent<StarCollision>();
        sc.Star = stars.transform.GetChild(0).gameObject;
        sc.PStar = stars;
        sc.MyPar = player;
        sc.Bg = glaxy;
        sc.Shield = player.transform.GetChild(3).gameObject;
        sc.GrowthRate = 0.1f;
        sc.additionInGrowth = 0.05f;
        sc.additionInGrowthAfterEatable = 0.1f;
        sc.MaxSize = 3f;
        sc.cam = cam;
        sc.MultipleFactor = 2;
        sc.Bound = bounds;

        GameObject enemies = B.Obj("Enemies", game);

        // The enemy prefab under an inactive holder; StartGame copies it into Enemies.
        GameObject prefabs = B.Obj("Prefabs", null, null, false);
        GameObject enemy = Blob("Enemy", prefabs, skins[0]);
        Enemy en = enemy.AddComponent<Enemy>();
        en.velocidadMax = 40f;
        en.canDestroy = true;
        enemy.AddComponent<Rigidbody>();
        EnemyCollision ec = enemy.transform.GetChild(0).gameObject.AddComponent<EnemyCollision>();
        ec.MyPar = enemy;
        ec.Shield = enemy.transform.GetChild(3).gameObject;
        ec.GrowthRate = 0.1f;
        ec.additionInGrowth = 0.05f;
        ec.MaxSize = 3f;
        // Rivals grow after 3, 7, 11... items (the player after 3, 5, 7...), so the player keeps up.
        ec.MultipleFactor = 4;

        // HUD. Solo: the timer (child 0 holds Timer) and the board; team: the pie chart.
        GameObject timerPanel = B.Obj("TimerPanel", canvas, null, false);
        Text timerText = B.Text("Timer", timerPanel, "60");
        GameObject leftTime = B.Text("LeftTime", timerPanel, "10 seconds left", false).gameObject;
        Timer timer = timerText.gameObject.AddComponent<Timer>();

        // The board: rows 0-4, then row 5 for the player when ranked below them. HallOfFame maps
        // Enemies child 5 to the player, so the six solo enemies give five named rivals + the player.
        GameObject board = B.Obj("LeaderBoard", canvas, null, false);
        for (int i = 0; i < 6; i++)
        {
            Texts(B.Obj("Row" + i, board, null, i < 5), "Rank", "Name", "Score");
        }
        GameObject gEnd = B.Obj("GEnd", canvas, null, false);
        HallOfFame hof = board.AddComponent<HallOfFame>();
        hof.Names = new[] { "Alex", "Maya", "Leo", "Nina", "Omar" };
        hof.GEnd = gEnd;
        hof.Enemy = enemies;
        hof.Timer = timerText.gameObject;
        hof.MyPlayer = player;

        GameObject pie = B.Obj("PieChart", canvas, null, false);
        Images(pie, "Slice0", "Slice1", "Slice2", "Slice3");
        pie.AddComponent<PieGraph>();
        GameObject teamColor = B.Obj("TeamColor", canvas, null, false);
        B.Image("Color", teamColor);

        // Score popup (solo end): rows 0-5 (children 1, 2 texts, 3 the player's mark), 6 title,
        // 7 gems, 8 continue, 9 double-reward video (child 1 text), 10 its no-video stand-in.
        GameObject scorePop = B.Obj("ScorePopUp", canvas, null, false);
        for (int i = 0; i < 6; i++)
        {
            GameObject row = B.Obj("Row" + i, scorePop);
            B.Image("Medal", row);
            Texts(row, "Name", "Score");
            B.Obj("Mark", row, null, false);
        }
        B.Text("Title", scorePop, "TIME UP");
        Texts(B.Obj("GemCount", scorePop), "Count");
        B.Obj("Continue", scorePop);
        GameObject dbl = B.Obj("DoubleVideo", scorePop);
        B.Image("Icon", dbl);
        B.Text("Amount", dbl);
        B.Obj("NoVid", scorePop, null, false);

        // End popup (team end): 1/0 trophies, 2 pie copy, 4/0/0 double reward, 5/0 gems, 6 no video.
        GameObject endPop = B.Obj("EndPopUp", canvas, null, false);
        B.Text("Title", endPop, "ROUND OVER");
        Texts(B.Obj("Trophies", endPop), "Count");
        Images(B.Obj("Pie", endPop), "Slice0", "Slice1", "Slice2");
        B.Obj("Continue", endPop);
        Texts(B.Obj("Button", B.Obj("DoubleVideo", endPop)), "Amount");
        Texts(B.Obj("GemCount", endPop), "Count");
        B.Obj("NoVid", endPop, null, false);

        // Revive popup: 0 the draining cooldown, 3 close, 4 the video option.
        GameObject revive = B.Obj("RevivePopUp", canvas, null, false);
        Image cooldown = B.Image("Cooldown", revive);
        cooldown.fillAmount = 1f;
        B.Text("Title", revive, "REVIVING");
        B.Text("Hint", revive, "Wait or watch a video");
        GameObject close = B.Obj("Close", revive, null, false);
        B.Obj("Video", revive, null, false);
        ReviveTimer rt = revive.AddComponent<ReviveTimer>();
        rt.cooldown = cooldown;
        rt.Close = close;
        rt.waitTime = 5f;

        GameObject pause = B.Text("PausePopUp", canvas, "PAUSED", false).gameObject;
        GameObject loading = B.Text("Loading", canvas, "Loading...", false).gameObject;
        GameObject coins = B.Obj("CoinsAnim", canvas, null, false);
        GameObject coinsBox = B.Obj("Coins", coins);
        B.Image("Icon", coinsBox);
        Texts(B.Obj("Amount", coinsBox), "Text");
        GameObject achievement = B.Obj("AchievementBar", canvas, null, false);
        B.Text("Text", achievement);
        GameObject noInternet = B.Text("NoInterNet", canvas, "No internet connection", false).gameObject;
        // DMAD.noVideoAvailable finds the active object tagged NoVideo and shows its child 0.
        GameObject noVideo = B.Text("NoVideo", B.Obj("NoVideoHolder", canvas, "NoVideo"), "No video available", false).gameObject;

        GameObject effect = B.Obj("Effect", canvas);
        for (int i = 0; i < 16; i++)
        {
            B.Obj("Effect" + i, effect, null, false);
        }

        GameObject extra = B.Obj("Extra", canvas);
        GameObject[] buttons = { B.Obj("MusicButton", extra), B.Obj("MusicOnBtn", extra), B.Obj("MusicOffBtn", extra), B.Obj("SoundOffButton", extra) };

        timer.timer = timerText;
        timer.Seconds = 60;
        timer.hallOfFame = board;
        timer.Score = scorePop;
        timer.RevivePopUp = revive;
        timer.LeftTime = leftTime;
        timer.Loading = loading;
        timer.AchievementBar = achievement;

        sg.Star = stars.transform.GetChild(0).gameObject;
        sg.PStar = stars;
        sg.Enemy = enemy;
        sg.Penemy = enemies;
        sg.Timer = timerPanel;
        sg.PieChart = pie;
        sg.LeaderBoard = board;
        sg.Extra = extra;
        sg.pausePopUp = pause;
        sg.MyPlayer = player;
        sg.Glaxy = glaxy;
        sg.NoVideo = noVideo;
        sg.RevivePopUp = revive;
        sg.EndPopUp = endPop;
        sg.Split = split;
        sg.Effect = effect;
        sg.NoInterNet = noInternet;
        sg.ScorePopUp = scorePop;
        sg.TeamColor = teamColor;
        sg.Scount = stars.transform.childCount;
        sg.Ecount = 6;
        sg.NovaCount = 1;
        sg.Bounds = bounds;
        sg.PlayerSprite = skins;
        sg.GlaxySprite = galaxies;
        sg.PieCharCol = new Color[27];
        for (int i = 0; i < 27; i++)
        {
            sg.PieCharCol[i] = new Color(i % 3 / 2f, i / 3 % 3 / 2f, i / 9 / 2f);
        }
        sg.MusicButton = buttons[0];
        sg.MusicOnBtn = buttons[1];
        sg.MusicOffBtn = buttons[2];
        sg.SoundOffButton = buttons[3];
        sg.Loading = loading;
        sg.CoinsAnim = coins;
        sg.AchievementBar = achievement;
        sg.VideoRespawanTime = 2;
        sg.playerpos = playerpos;
    }

    /// <summary>
    /// A blob: root tagged Enemy with a sensing circle; child 0 the eatable body, child 1 the
    /// split pieces (hidden), child 2 a glow, child 3 the shield (hidden).
    /// </summary>
    static GameObject Blob(string name, GameObject parent, Sprite skin)
    {
        GameObject root = B.Obj(name, parent, "Enemy");
        root.AddComponent<SphereCollider>().radius = SenseRadius;
        GameObject body = B.Obj("Body", root, "Eatable");
        body.AddComponent<Image>().sprite = skin;
        Box(body, BodySize);
        body.AddComponent<Animator>();
        GameObject pieces = B.Obj("Pieces", root, null, false);
        for (int i = 0; i < 3; i++)
        {
            At("Piece" + i, pieces, 20 * (i - 1), 10 * (i % 2)).AddComponent<Image>().sprite = skin;
        }
        B.Image("Glow", root);
        B.Image("Shield", root, null, false);
        return root;
    }

    /// <summary>A tagged circle pickup at x, y with an image.</summary>
    static GameObject Pickup(string name, GameObject parent, float x, float y, float radius, string tag)
    {
        GameObject go = At(name, parent, x, y, tag);
        go.AddComponent<Image>().sprite = B.Sprite(name);
        go.AddComponent<SphereCollider>().radius = radius;
        return go;
    }

    /// <summary>A new object under parent at local x, y.</summary>
    static GameObject At(string name, GameObject parent, float x, float y, string tag = null)
    {
        GameObject go = B.Obj(name, parent, tag);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A square BoxCollider of the given side.</summary>
    static void Box(GameObject go, float side)
    {
        go.AddComponent<BoxCollider>().size = new Vector3(side, side, 1);
    }

    /// <summary>One Text child per name.</summary>
    static void Texts(GameObject parent, params string[] names)
    {
        foreach (string n in names)
        {
            B.Text(n, parent);
        }
    }

    /// <summary>One Image child per name.</summary>
    static void Images(GameObject parent, params string[] names)
    {
        foreach (string n in names)
        {
            B.Image(n, parent);
        }
    }

    /// <summary>count placeholder sprites named prefix0, prefix1, ...</summary>
    static Sprite[] Sprites(string prefix, int count)
    {
        Sprite[] s = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            s[i] = B.Sprite(prefix + i);
        }
        return s;
    }
}
