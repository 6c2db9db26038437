/*
 * SceneTest gives every test a fresh start: its constructor empties the stub's object list and
 * scene table, deletes the save file and resets RoleMgr. Its helpers place objects in world units.
 * WalkerTests builds a floor of eleven 0.2 blocks and stands the walker one block above it at x 0.
 * The walker's three BlockCheck probes hang from it as children so they follow it. Tests drive the
 * walker with keys passed to Host.Frame or with its button methods, and check position, facing,
 * sound count and saved progress.
 */
using System.IO;
using Assets.Scripts.Logic;
using UnityEngine;
using Xunit;

// The stand-in's scene and RoleMgr are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts on an empty scene with no saved progress.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.objects.Clear();
        Host.scenes.Clear();
        File.Delete(DataSave.filepath);
        RoleMgr.Instance.roledata = new RoleData();
        // With init false, the next frame has to set it again, as the first-run test checks.
        RoleMgr.Instance.init = false;
    }

    /// <summary>
    /// Parent is set before position, so the stub's position setter stores the world point as an
    /// offset. For example, a probe at (-0.2, 0.2) under the walker at (0, 0.2) keeps localPosition
    /// (-0.2, 0).
    /// </summary>
    protected static T Add<T>(float x = 0, float y = 0, Transform parent = null) where T : Component, new()
    {
        GameObject o = new GameObject();
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y, 0);
        return o.AddComponent<T>();
    }

    protected static BoxCollider2D Block(float x, float y)
    {
        BoxCollider2D block = Add<BoxCollider2D>(x, y);
        block.size = new Vector2(0.2f, 0.2f);
        return block;
    }
}

/// The level-select walker on a floor of 0.2 blocks, facing left, and the progress it starts.
public class WalkerTests : SceneTest
{
    readonly TOSelect walker;

    public WalkerTests()
    {
        // Blocks at x -1.0 to 1.0 in 0.2 steps, all at y 0.
        for (int i = -5; i <= 5; i++)
            Block(i * 0.2f, 0);
        walker = Add<TOSelect>(0, 0.2f);
        walker.speed_move = 0.2f;
        walker.left_check = Add<BlockCheck>(-0.2f, 0.2f, walker.transform);
        walker.right_check = Add<BlockCheck>(0.2f, 0.2f, walker.transform);
        walker.bottom_check = Add<BlockCheck>(0, 0, walker.transform);
        walker.move_audio = walker.gameObject.AddComponent<AudioSource>();
        walker.sprite_renderer = walker.gameObject.AddComponent<SpriteRenderer>();
        walker.start_effect = new GameObject();
        walker.start_effect.SetActive(false);
    }

    [Fact]
    public void KeysAndButtonsTurnThenStep()
    {
        Host.Frame(0.1f);
        Assert.True(walker.start_effect.activeSelf);
        Assert.Equal(0.2f, walker.start_effect.transform.position.y);
        // Trace: D turns (flipX true, x 0), D steps to 0.2, MoveLeft turns back, MoveLeft steps to
        // 0, and A steps to -0.2. Each of these five turns and steps plays move_audio.
        Host.Frame(0.1f, KeyCode.D);
        Assert.True(walker.sprite_renderer.flipX);
        Assert.Equal(0, walker.transform.position.x, 3);
        Host.Frame(0.1f, KeyCode.D);
        Assert.Equal(0.2f, walker.transform.position.x, 3);
        walker.MoveLeft();
        Assert.False(walker.sprite_renderer.flipX);
        walker.MoveLeft();
        Host.Frame(0.1f, KeyCode.A);
        Assert.Equal(-0.2f, walker.transform.position.x, 3);
        Assert.Equal(5, walker.move_audio.playCount);
        walker.Quit();
        Assert.True(Host.quit);
    }

    [Fact]
    public void BlockedSideStopsTheStep()
    {
        // The block covers the left probe at (-0.2, 0.2). The walker already faces left, so A and
        // MoveLeft both try to step and both are stopped.
        Block(-0.2f, 0.2f);
        Host.Frame(0.1f, KeyCode.A);
        walker.MoveLeft();
        Assert.Equal(0, walker.transform.position.x, 3);
    }

    [Fact]
    public void NoInputWhileDangling()
    {
        // At y 0.6 the bottom probe is at 0.4, clear of floor blocks that reach only to y 0.1, so
        // the walker counts as dangling.
        walker.transform.position = new Vector3(0, 0.6f, 0);
        Host.Frame(0.1f, KeyCode.D);
        walker.MoveRight();
        Assert.False(walker.sprite_renderer.flipX);
        Assert.Equal(0.6f, walker.transform.position.y);
    }

    [Fact]
    public void PositionSnapsToTheGrid()
    {
        // Both coordinates come back to 0.2, the nearest multiple of 0.2, and rotation is reset.
        walker.transform.position = new Vector3(0.13f, 0.27f, 0);
        Host.Frame(0.1f);
        Assert.Equal(0.2f, walker.transform.position.x, 5);
        Assert.Equal(0.2f, walker.transform.position.y, 5);
        Assert.Equal(Quaternion.identity, walker.transform.localRotation);
    }

    [Fact]
    public void FirstRunSavesSceneElevenAndResetReturnsToIt()
    {
        Host.Frame(0.1f);
        Assert.True(RoleMgr.Instance.init);
        Assert.True(RoleMgr.Instance.CheckSceneUnlock(11));
        Assert.Contains("[11]", File.ReadAllText(DataSave.filepath));
        // Marking 11 finished lets Reset be seen to clear it: the file goes back to 11 unlocked
        // and nothing finished.
        RoleMgr.Instance.roledata.unlock_finish_scenes.Add(11);
        RoleMgr.Instance.Reset();
        Assert.Equal("{\"unlock_unfinish_scenes\":[11],\"unlock_finish_scenes\":[]}", File.ReadAllText(DataSave.filepath));
    }

    [Fact]
    public void LaterRunLoadsTheSavedFile()
    {
        // A save written before the first frame is loaded in place of the first-run default.
        File.WriteAllText(DataSave.filepath, "{\"unlock_unfinish_scenes\":[12],\"unlock_finish_scenes\":[11]}");
        Host.Frame(0.1f);
        Assert.True(RoleMgr.Instance.CheckSceneFinished(11));
        Assert.True(RoleMgr.Instance.CheckSceneUnlock(12));
        Assert.False(RoleMgr.Instance.CheckSceneUnlock(11));
    }
}
