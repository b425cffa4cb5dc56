// The start: a console host that does the engine's part and no more. It builds the scenes' objects
// with their inspector references, registers the Resources assets, and turns typed commands into UI
// taps, touches and physics contacts; after each command it runs a second and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using ELNOVO.Manager;
using Game;
using Global;
using HedgehogTeam.EasyTouch;
using Loader;
using Lobby;
using Lobby.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static readonly List<(GameObject face, Action<int> onClick)> buttons = new List<(GameObject, Action<int>)>();
    static GameObject logo;
    static ToggleButton soundButton;

    static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        registerAssets();
        SceneManager.Register("Loader", 0, buildLoader);
        SceneManager.Register("Lobby", 1, buildLobby);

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
        Console.WriteLine("played: " + string.Join(" ", AudioSource.started));
        AudioSource.started.Clear();
        Console.WriteLine("sfx objects: " + (SoundMgr.Inst?.sfxObjects.Count ?? 0));
        Console.WriteLine("pillars: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<PillarControl>().Select(p => p.name + "=" + p.pillarRigidbody.position.y.ToString("F2"))));
        Console.WriteLine("---");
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
}
