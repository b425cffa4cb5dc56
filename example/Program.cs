// The start: a console host that does the engine's part and no more. It builds the scenes' objects
// with their inspector references, registers the Resources assets, and turns typed commands into UI
// taps, touches and physics contacts; after each command it runs a second and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using Data;
using ELNOVO.Manager;
using ELNOVO.util;
using Game;
using Game.FX;
using Global;
using HedgehogTeam.EasyTouch;
using Loader;
using Lobby;
using Lobby.UI;
using Result;
using Select;
using Tutorial;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static readonly List<(GameObject face, Action<int> onClick)> buttons = new List<(GameObject, Action<int>)>();
    static GameObject logo;
    static ToggleButton soundButton;
    static GameObject fallingItem, fallingObstacle, highlight;
    static PlayerBehavior ball;

    static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        registerAssets();
        SceneManager.Register("Loader", 0, buildLoader);
        SceneManager.Register("Lobby", 1, buildLobby);
        SceneManager.Register("Select", 2, buildSelect);
        SceneManager.Register("Game", 3, buildGame);
        SceneManager.Register("Result", 4, buildResult);

        SceneManager.LoadScene(0);
        EngineLoop.Run(1f);
        printScreen();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) continue;
            if (a[0] == "quit") return;
            switch (a[0])
            {
                case "click":
                    var b = buttons.LastOrDefault(_b => _b.face != null && _b.face.name == a[1] && _b.face.activeInHierarchy);
                    b.onClick?.Invoke(a.Length > 2 ? int.Parse(a[2]) : 0);
                    break;
                case "touch":
                    touch(float.Parse(a[1]), float.Parse(a[2]), a.Length > 3 ? float.Parse(a[3]) : 0.1f);
                    break;
                case "hit":
                    var target = GameObject.Find(a[1]);
                    var body = target?.GetComponent<Rigidbody2D>();
                    if (target != null && ball != null && (body == null || body.simulated))
                    {
                        target.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
                    }
                    break;
                case "ball":
                    if (ball != null) ball.SetFirstPosition(float.Parse(a[1]), float.Parse(a[2]));
                    break;
                case "wait":
                    EngineLoop.Run(float.Parse(a[1]));
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
            EngineLoop.Run(1f);
            printScreen();
        }
    }

    static void printScreen()
    {
        Console.WriteLine("scenes: " + string.Join(" ", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name)));
        Console.WriteLine("texts: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.name + "=" + t.text)));
        if (soundButton != null)
        {
            Console.WriteLine("sound: " + (soundButton.onObject.activeSelf ? "on" : "off") + (soundButton.gameObject.activeInHierarchy ? "" : " (hidden)"));
        }
        Console.WriteLine("logo: " + DOTween.PlayingId(logo));
        var bgm = SoundMgr.Inst?.bgmAudio;
        Console.WriteLine("bgm: " + (bgm != null && bgm.isPlaying ? bgm.clip.name + " " + bgm.volume : "none"));
        Console.WriteLine("played: " + string.Join(" ", AudioSource.startedClips));
        AudioSource.startedClips.Clear();
        Console.WriteLine("sfx objects: " + (SoundMgr.Inst?.sfxObjects.Count ?? 0));
        Console.WriteLine("pillars: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<PillarControl>().Select(p => p.name + "=" + p.pillarRigidbody.position.y.ToString("F2"))));
        if (ball != null && ball.gameObject.activeInHierarchy)
        {
            Console.WriteLine("ball: " + ball.transform.position.x.ToString("F2") + " " + ball.transform.position.y.ToString("F2"));
        }
        Console.WriteLine("---");
    }

    /// <summary>
    /// A finger held at a screen point: TouchStart, a TouchDown each frame, TouchUp.
    /// </summary>
    static void touch(float _x, float _y, float _seconds)
    {
        var g = new Gesture { position = new Vector2(_x, _y), startPosition = new Vector2(_x, _y) };
        EasyTouch.RaiseTouchStart(g);
        for (int i = (int)Math.Round(_seconds / Time.fixedDeltaTime); i > 0; i--)
        {
            EasyTouch.RaiseTouchDown(g);
            EngineLoop.Frame();
        }
        EasyTouch.RaiseTouchUp(g);
    }

    static GameObject make(string _name, Transform _parent = null)
    {
        var g = new GameObject(_name);
        if (_parent != null) g.transform.SetParent(_parent);
        return g;
    }

    static void button(GameObject _face, Action<int> _onClick) => buttons.Add((_face, _onClick));

    static Text text(string _name, Transform _parent, string _text = "")
    {
        var t = make(_name, _parent).AddComponent<Text>();
        t.text = _text;
        return t;
    }

    static PillarControl pillar(string _name, float _x)
    {
        var g = make(_name);
        g.transform.position = new Vector3(_x, 0f, 0f);
        var p = g.AddComponent<PillarControl>();
        p.pillarObject = g.transform;
        p.pillarRigidbody = g.AddComponent<Rigidbody2D>();
        return p;
    }

    static void registerAssets()
    {
        foreach (var path in new[] { "Sound/BGM/BGM_Object", "Sound/SFX/SFX_Object" })
        {
            var g = make(path.Split('/').Last());
            g.AddComponent<AudioSource>();
            Resources.Register(path, g);
        }
        foreach (var f in typeof(SOUND).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            var clipName = (string)f.GetValue(null);
            if (clipName.Length == 0) continue;
            bool isBgm = f.Name.StartsWith("BGM");
            Resources.Register((isBgm ? "Sound/BGM/" : "Sound/SFX/") + clipName, new AudioClip(clipName, isBgm ? 60f : 0.3f));
        }

        foreach (var folder in new[] { "Classic_Levels", "Move_Levels", "Reverse_Levels" })
        {
            for (int level = 1; level <= 2; level++)
            {
                var g = make(Utils.formatNumber5(level));
                var data = g.AddComponent<LevelData>();
                data.maxWaterHeight = 3f;
                data.minWaterHeight = -4f;
                if (level == 2)
                {
                    data.maxWaterHeight_R = 2f;
                    data.minWaterHeight_R = -3f;
                }
                var sounds = new[] { SOUND.SFX_STAR1, SOUND.SFX_STAR2, SOUND.SFX_STAR3 };
                for (int i = 0; i < sounds.Length; i++)
                {
                    var item = make("Item" + (i + 1), g.transform).AddComponent<ItemBehavior>();
                    item.rigid = item.gameObject.AddComponent<Rigidbody2D>();
                    item.spr = item.gameObject.AddComponent<SpriteRenderer>();
                    item.idx = i == 1 ? 1 : 0;
                    item.obtainSoundKey = sounds[i];
                    item.transform.position = new Vector3(2f * i - 2f, 6f, 0f);
                }
                obstacle("Obstacle", g.transform).idx = 1;
                Resources.Register(folder + "/" + g.name, g);
            }
        }

        fallingItem = make("FallingItem");
        fallingItem.AddComponent<Rigidbody2D>();
        fallingItem.AddComponent<ItemMovement>();
        fallingObstacle = obstacle("FallingObstacle", null).gameObject;
        fallingObstacle.AddComponent<ItemMovement>();
        highlight = make("Highlight");
        highlight.AddComponent<SpriteRenderer>();
    }

    static ObstacleBehavior obstacle(string _name, Transform _parent)
    {
        var o = make(_name, _parent).AddComponent<ObstacleBehavior>();
        o.rigid = o.gameObject.AddComponent<Rigidbody2D>();
        o.spr = o.gameObject.AddComponent<SpriteRenderer>();
        return o;
    }

    static void buildLoader()
    {
        var control = make("SceneControl").AddComponent<SceneControl>();
        control.lobbyScene = "Lobby";
        control.selectScene = "Select";
        control.gameScene = "Game";
        control.resultScene = "Result";
        make("SoundMgr").AddComponent<SoundMgr>();
        make("Loader").AddComponent<LoaderSceneControl>();
    }

    static void buildLobby()
    {
        var go = make("LobbyControl");
        var control = go.AddComponent<LobbyControl>();
        var callbacks = go.AddComponent<LobbyButtonCallbacks>();
        callbacks.controller = control;
        control.bgmKey = SOUND.BGM_GAME;
        control.logoObject = logo = make("Logo");
        control.buttonObject = make("Buttons");
        button(make("play", control.buttonObject.transform), _n => callbacks.moveToGame());
        button(make("left", control.buttonObject.transform), _n => callbacks.TouchLeft());
        button(make("right", control.buttonObject.transform), _n => callbacks.TouchRight());

        soundButton = make("SoundButton").AddComponent<ToggleButton>();
        soundButton.onObject = make("soundOn", soundButton.transform);
        soundButton.offObject = make("soundOff", soundButton.transform);
        var toggle = soundButton;
        button(toggle.onObject, _n => { callbacks.setSoundInactive(); toggle.changeTo(false); });
        button(toggle.offObject, _n => { callbacks.setSoundActive(); toggle.changeTo(true); });
        control.soundButtonObject = toggle;

        control.leftPillar = pillar("LobbyLeftPillar", -2.5f);
        control.rightPillar = pillar("LobbyRightPillar", 2.5f);
        control.rightPillar.fluctuationTimeOffset = 0.5f;

        var modes = Enum.GetNames(typeof(DEFINE.MODE)).Where(m => m != "NONE" && m != "NUM").ToArray();
        control.gMode = modes.Select(m => make(m + "Panel")).ToArray();
        control.tProgress = modes.Select((m, i) => text(m, control.gMode[i].transform)).ToArray();
    }

    static void buildSelect()
    {
        var control = make("SelectControl").AddComponent<SelectControl>();
        button(make("level"), _n => control.selectLevel(_n));
        button(make("back"), _n => control.moveToLobby());
    }

    static void buildGame()
    {
        var cameraObject = make("Main Camera");
        cameraObject.transform.position = new Vector3(0f, 0f, -10f);
        pillar("LeftPillar", -2.5f);
        pillar("RightPillar", 2.5f).fluctuationTimeOffset = 0.5f;

        var ballObject = make("Ball");
        ballObject.AddComponent<Collider2D>();
        ball = ballObject.AddComponent<PlayerBehavior>();
        ball.scoreCounter = text("Score", null);
        ball.bestScoreCounter = text("Best", null);
        ball.selfFuse = ballObject.AddComponent<FusedObject>();
        var particles = make("FusedParticle", ballObject.transform);
        particles.AddComponent<ParticleSystem>();
        ball.particlePart = particles.AddComponent<FusedParticle>();

        var gameControl = make("GameControl").AddComponent<GameControl>();
        var level = make("Level");
        gameControl.levelContainer = level.transform;
        gameControl.gItemContainer = level;
        gameControl.levelUIContainer = make("LevelUI").transform;
        gameControl.ball = ball;
        gameControl.paddle = new[] { make("Paddle"), make("WidePaddle") };
        foreach (var p in gameControl.paddle)
        {
            p.AddComponent<GamePaddle>();
            p.SetActive(false);
        }

        var obstacles = make("ObstacleGenerator").AddComponent<ObstacleGenerator>();
        obstacles.itemsToGenerate = new[] { fallingObstacle };
        obstacles.highlightObject = highlight;
        make("ItemGenerator").AddComponent<ItemGenerator>().itemsToGenerate = new[] { fallingItem };

        var tutorial = make("TutorialControl").AddComponent<TutorialControl>();
        tutorial.guide = text("Guide", null, "hold the left or right half").gameObject;
        tutorial.obstacleGenerator = obstacles;

        var touchControl = make("TouchControl").AddComponent<TouchControl>();
        touchControl.screenCamera = cameraObject.AddComponent<Camera>();
        touchControl.gameControl = gameControl;
        touchControl.tutorialControl = tutorial;

        var callbacks = make("ButtonCallbacks").AddComponent<ButtonCallbacks>();
        button(make("reload"), _n => callbacks.reloadScene());
    }

    static void buildResult()
    {
        var control = make("ResultControl").AddComponent<ResultControl>();
        control.clearedObject = text("Cleared", null, "CLEARED").gameObject;
        control.failedObject = text("Failed", null, "FAILED").gameObject;
        control.scoreText = text("ResultScore", null);
        control.bestScoreText = text("ResultBest", null);
        button(make("retry"), _n => control.retry());
        button(make("home"), _n => control.moveToLobby());
        button(make("levels"), _n => control.moveToSelect());
    }
}
