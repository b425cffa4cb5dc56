/*
 * Builds single components or small scenes directly and advances them with EngineLoop. It checks
 * pillar limits and control inversion, sound flags applied at launch, activation by score,
 * tutorial spawns, and items falling and being removed. Scenes are registered under fresh names
 * and loaded through SceneManager, and each test runs in its own new working directory.
 */
using System;
using System.IO;
using System.Linq;
using Data;
using ELNOVO.Manager;
using Game;
using Tutorial;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The rules the jobs rest on, run in this process on the engine stand-in.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Static and incremented on every load, so each registered scene gets a name and index that no
    /// earlier test in the run has used.
    /// </summary>
    static int sceneIndex = 100;

    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts in a new empty folder and
    /// never reads files saved by another test.
    /// </summary>
    public RuleTests()
    {
        Environment.CurrentDirectory = Example.NewFolder();
    }

    /// <summary>
    /// A falling prefab: a child of an inactive shelf gets no lifecycle, as a prefab doesn't.
    /// </summary>
    static GameObject falling()
    {
        var shelf = new GameObject("Prefabs");
        shelf.SetActive(false);
        var g = new GameObject("Falling");
        g.transform.SetParent(shelf.transform);
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<ItemMovement>();
        return g;
    }

    /// <summary>
    /// Tests use objects built in _build right after this returns, so they rely on the build having
    /// run by then.
    /// </summary>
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
        // Each step holds a touch on one pillar, advances both pillars' fixed update and runs a
        // frame. After the first 50 steps are skipped as settling, the held pillar sways between
        // about -4.3 and -3.8. The inverted pillar, never touched, ends in the same low band.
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

        // Without a touch, the held pillar rises to its top band, about 3.8 to 4.3.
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
        ES2.Init();
        // The file turns music off with volume 1 and effects on with volume 0; after loading, the
        // volumes follow the flags (music 0, effects 1), not the saved numbers.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, SoundSettings.SAVE_FILE_KEY),
            "{\"bgmActive\": false, \"bgmVolume\": 1.0, \"sfxActive\": true, \"sfxVolume\": 0.0}");
        load(() => new GameObject("SoundMgr").AddComponent<SoundMgr>());
        GameDataStatus.Instance.readFromSavedData();
        Assert.False(SoundMgr.Inst.settings.bgmActive);
        Assert.Equal(0f, SoundMgr.Inst.settings.bgmVolume);
        Assert.Equal(1f, SoundMgr.Inst.settings.sfxVolume);
    }

    [Fact]
    public void ItemsAndObstaclesTurnSolidWhenTheScoreReachesTheirIdx()
    {
        var item = new GameObject("Item").AddComponent<ItemBehavior>();
        var obstacle = new GameObject("Obstacle").AddComponent<ObstacleBehavior>();
        item.rigid = item.gameObject.AddComponent<Rigidbody2D>();
        obstacle.rigid = obstacle.gameObject.AddComponent<Rigidbody2D>();
        item.spr = item.gameObject.AddComponent<SpriteRenderer>();
        obstacle.spr = obstacle.gameObject.AddComponent<SpriteRenderer>();
        // Both need a score of 2. At 1 neither is simulated and the item is half transparent; at 2
        // both are simulated and the obstacle is opaque with red 0.
        item.idx = obstacle.idx = 2;

        item.SetActivation(1);
        obstacle.SetActivation(1);
        Assert.False(item.rigid.simulated || obstacle.rigid.simulated);
        Assert.Equal(0.5f, item.spr.color.a);
        item.SetActivation(2);
        obstacle.SetActivation(2);
        Assert.True(item.rigid.simulated && obstacle.rigid.simulated);
        Assert.Equal(1f, obstacle.spr.color.a);
        Assert.Equal(0f, obstacle.spr.color.r);
    }

    [Fact]
    public void TutorialObstaclesSpawnAtFixedPlacesSlowlyWithAHighlight()
    {
        SavedData.Instance.seenTutorial = false;
        load(() =>
        {
            var generator = new GameObject("ObstacleGenerator").AddComponent<ObstacleGenerator>();
            generator.itemsToGenerate = new[] { falling() };
            generator.highlightObject = new GameObject("Highlight");
            generator.highlightObject.transform.SetParent(generator.itemsToGenerate[0].transform.parent);
            generator.highlightObject.AddComponent<SpriteRenderer>();
            var tutorial = new GameObject("Tutorial").AddComponent<TutorialControl>();
            tutorial.guide = new GameObject("Guide");
            tutorial.obstacleGenerator = generator;
        });
        // After ten seconds with seenTutorial false, the first three obstacles are taken in the
        // order FindObjectsOfType returns them. They sit at x -2.5, 0 and 2.5 and have speeds from
        // 1 to 8/3. Each carries exactly one SpriteRenderer, which must come from the highlight,
        // since the prefab has none.
        EngineLoop.Run(10f);
        var spawned = UnityEngine.Object.FindObjectsOfType<ItemMovement>();
        Assert.True(spawned.Length >= 3);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(2.5f * (i - 1), spawned[i].transform.position.x);
            Assert.Single(spawned[i].GetComponentsInChildren<SpriteRenderer>());
            Assert.Equal(1f, spawned[i].minSpeed, 3);
            Assert.Equal(8f / 3f, spawned[i].maxSpeed, 3);
        }
    }

    [Fact]
    public void GeneratedItemsFallAndAreDestroyedBelowTheScreen()
    {
        load(() =>
        {
            new GameObject("ItemGenerator").AddComponent<ItemGenerator>().itemsToGenerate = new[] { falling() };
        });
        // Within 1.5 seconds the first item is below y 9; seven seconds later Unity's overloaded
        // null check reports it destroyed, while later spawns still exist.
        EngineLoop.Run(1.5f);
        var first = UnityEngine.Object.FindObjectsOfType<ItemMovement>()[0];
        Assert.True(first.transform.position.y < 9f);
        EngineLoop.Run(7f);
        Assert.True(first == null);
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<ItemMovement>());
    }
}
