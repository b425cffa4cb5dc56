using System;
using System.IO;
using System.Linq;
using Data;
using ELNOVO.Manager;
using Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The rules the jobs rest on, run in this process on the engine stand-in.
/// </summary>
public class RuleTests
{
    static int sceneIndex = 100;

    static void load(Action _build)
    {
        var name = "Test" + sceneIndex;
        SceneManager.Register(name, sceneIndex++, _build);
        SceneManager.LoadSceneAsync(name);
    }

    static PillarControl pillar()
    {
        var g = new GameObject("Pillar");
        var p = g.AddComponent<PillarControl>();
        p.pillarRigidbody = g.AddComponent<Rigidbody2D>();
        return p;
    }

    [Fact]
    public void PillarClampsAndSwaysAtItsLimitsAndInvertsControl()
    {
        PillarControl held = null, inverted = null;
        load(() => { held = pillar(); inverted = pillar(); inverted.invertControl = true; });
        var heights = new float[150];
        for (int i = 0; i < heights.Length; i++)
        {
            held.onTouchInput();
            held.onFixedUpdate();
            inverted.onFixedUpdate();
            EngineLoop.Frame();
            heights[i] = held.pillarRigidbody.position.y;
        }
        var resting = heights.Skip(50).ToArray();
        Assert.InRange(resting.Min(), -4.31f, -4.0f);
        Assert.InRange(resting.Max(), -3.9f, -3.79f);
        Assert.InRange(inverted.pillarRigidbody.position.y, -4.31f, -3.79f);

        for (int i = 0; i < 150; i++)
        {
            held.onFixedUpdate();
            EngineLoop.Frame();
        }
        Assert.InRange(held.pillarRigidbody.position.y, 3.79f, 4.31f);
    }

    [Fact]
    public void SavedSoundSettingsSetVolumesFromFlagsAtLaunch()
    {
        Environment.CurrentDirectory = Example.NewFolder();
        ES2.Init();
        File.WriteAllText(Path.Combine(Application.persistentDataPath, SoundSettings.SAVE_FILE_KEY),
            "{\"bgmActive\": false, \"bgmVolume\": 1.0, \"sfxActive\": true, \"sfxVolume\": 0.0}");
        load(() => new GameObject("SoundMgr").AddComponent<SoundMgr>());
        GameDataStatus.Instance.readFromSavedData();
        Assert.False(SoundMgr.Inst.settings.bgmActive);
        Assert.Equal(0f, SoundMgr.Inst.settings.bgmVolume);
        Assert.Equal(1f, SoundMgr.Inst.settings.sfxVolume);
    }
}
