/*
 * Each test builds only the objects one scene piece needs, using SceneTest.Add and hidden
 * GameObjects as targets. It then drives the piece through Host.Frame with lengths like 0.25 and
 * 0.5, whose sums are exact in float. Results are read from fields, activeSelf, the stub's
 * playCount or the saved JSON. The JSON can be matched whole because SceneTest's constructor
 * clears the scene and progress first. Scene loads are observed by registering a flag in
 * Host.scenes instead of a builder.
 */
using System.IO;
using Assets.Scripts.Logic;
using UnityEngine;
using Xunit;

/// A level's goal and win transition, the mill and the timed scene pieces.
public class PieceTests : SceneTest
{
    /// <summary>
    /// The object is inactive, so nothing on it runs, and a script showing it can be seen through
    /// activeSelf.
    /// </summary>
    static GameObject Hidden()
    {
        GameObject o = new GameObject();
        o.SetActive(false);
        return o;
    }

    [Fact]
    public void GoalWinsTheScene()
    {
        TO to = Add<TO>(1, 1);
        // The goal sits 0.05 off TO's position, so it has to count near enough as entered.
        WinLogic goal = Add<WinLogic>(1.05f, 1);
        goal.to_transform = to.transform;
        goal.to_logic = to;
        goal.enter_effect = Hidden();
        goal.win_effect = Hidden();
        goal.sceneid = 11;
        goal.unlock_sceneid = 12;
        RoleMgr.Instance.Init();
        Host.Frame(0.1f);
        Assert.True(goal.enter_effect.activeSelf && goal.win_effect.activeSelf && to.end);
        // Progress saved after the first frame: 11 has moved from unlocked to finished and 12 is
        // newly unlocked, in RoleData's field order.
        Assert.Equal("{\"unlock_unfinish_scenes\":[12],\"unlock_finish_scenes\":[11]}", File.ReadAllText(DataSave.filepath));
        // Moving TO a unit away makes the goal hide enter_effect again.
        to.transform.position = new Vector3(2, 1, 0);
        Host.Frame(0.1f);
        Assert.False(goal.enter_effect.activeSelf);
    }

    [Fact]
    public void WinAgainChangesNothingAndKeepsAFinishedSceneFinished()
    {
        // Trace: 11 starts unlocked and 12 already finished. The first Win moves 11 to finished,
        // giving [12, 11], and skips 12 since it is finished. The second Win returns at once
        // because 11 is finished.
        RoleMgr.Instance.roledata.unlock_unfinish_scenes.Add(11);
        RoleMgr.Instance.roledata.unlock_finish_scenes.Add(12);
        TO to = Add<TO>();
        to.Win(11, 12, 1, 2);
        to.Win(11, 12, 1, 2);
        Assert.Empty(RoleMgr.Instance.roledata.unlock_unfinish_scenes);
        Assert.Equal(new[] { 12, 11 }, RoleMgr.Instance.roledata.unlock_finish_scenes);
    }

    [Fact]
    public void WinEffectGlidesFadesThenLoadsMain()
    {
        bool loaded = false;
        // The Main entry only sets a flag, so a load is seen without building a scene. Host.Frame
        // runs the entry at the end of the frame in which LoadScene was called.
        Host.scenes["Main"] = () => loaded = true;
        Camera camera = Add<Camera>(0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        SpriteRenderer to = Add<SpriteRenderer>(1, 1);
        WinEffect effect = Add<WinEffect>();
        effect.time_camera = 1;
        effect.life_time = 1;
        effect.main_camera = camera.gameObject;
        effect.to_transform = to.transform;
        effect.to_sprie_renderer = to;
        // 0.5 + 0.25 + 0.25 = 1 s, which is time_camera: by then the camera has reached TO's x and
        // y at z -10, and its size has gone from 5 to 4.
        Host.Frame(0.5f);
        Host.Frame(0.25f);
        Host.Frame(0.25f);
        Assert.Equal(new Vector3(1, 1, -10), camera.transform.position);
        Assert.Equal(4, camera.orthographicSize);
        // Four more quarters make up life_time's 1 s: TO is faded to alpha 0 and half scale. Main
        // is asked for only in the frame after, at 2.25 s.
        for (int i = 0; i < 4; i++)
            Host.Frame(0.25f);
        Assert.Equal(0, to.color.a);
        Assert.Equal(0.5f, to.transform.localScale.x);
        Assert.False(loaded);
        Host.Frame(0.25f);
        Assert.True(loaded);
    }

    [Fact]
    public void MillOpensAtTheLastLightstone()
    {
        Mill mill = Add<Mill>();
        BoxCollider2D collider = mill.gameObject.AddComponent<BoxCollider2D>();
        mill.need_lightstone_num = 2;
        mill.color1 = new Color(0, 0, 0, 1);
        mill.color2 = new Color(1, 0, 0, 1);
        mill.sprie_renderer1 = mill.gameObject.AddComponent<SpriteRenderer>();
        mill.sprie_renderer2 = mill.gameObject.AddComponent<SpriteRenderer>();
        mill.effect1 = Hidden();
        mill.effect2 = Hidden();
        mill.brige = Hidden();
        // Mill's Start runs here, before the first Activate.
        Host.Frame(0.1f);
        mill.Activate();
        // With one of two lightstones in, the first renderer's red is 0.5 and the mill's collider
        // still blocks.
        Assert.Equal(0.5f, mill.sprie_renderer1.color.r);
        Assert.True(collider.enabled);
        mill.Activate();
        // At the last lightstone the renderers hold color1 and color2 exactly, the collider is
        // off, and both effects and brige show.
        Assert.Equal(new Color(0, 0, 0, 1), mill.sprie_renderer1.color);
        Assert.Equal(new Color(1, 0, 0, 1), mill.sprie_renderer2.color);
        Assert.False(collider.enabled);
        Assert.True(mill.effect1.activeSelf && mill.effect2.activeSelf && mill.brige.activeSelf);
    }

    [Fact]
    public void LifeActiveShowsItsTargetAfterDelay()
    {
        LifeActive life = Add<LifeActive>();
        life.delay = 0.5f;
        life.gameobject = Hidden();
        // 0.25 s falls short of the 0.5 delay; the second quarter reaches it exactly.
        Host.Frame(0.25f);
        Assert.False(life.gameobject.activeSelf);
        Host.Frame(0.25f);
        Assert.True(life.gameobject.activeSelf);
    }

    [Fact]
    public void LifeDestoryRemovesItsObjectAfterLife()
    {
        LifeDestory life = Add<LifeDestory>();
        life.life = 0.5f;
        Host.Frame(0.25f);
        Assert.True(life.gameObject);
        Host.Frame(0.25f);
        Assert.False(life.gameObject);
    }

    [Fact]
    public void VoiceJumpPlaysAtOnceThenEveryRestartTime()
    {
        VoiceJump voice = Add<VoiceJump>();
        voice.audiosource = voice.gameObject.AddComponent<AudioSource>();
        voice.restart_time = 0.5f;
        // Played on the first frame; at 0.5 s it has still played once, and at 0.75 s a second
        // time.
        Host.Frame(0.25f);
        Assert.Equal(1, voice.audiosource.playCount);
        Host.Frame(0.25f);
        Assert.Equal(1, voice.audiosource.playCount);
        Host.Frame(0.25f);
        Assert.Equal(2, voice.audiosource.playCount);
    }

    [Fact]
    public void WindmillTurnsAtAngleDegreesASecond()
    {
        Windmill windmill = Add<Windmill>();
        windmill.angle = 90;
        // Two half-second frames at 90 degrees a second add up to 90 about z.
        Host.Frame(0.5f);
        Host.Frame(0.5f);
        Assert.Equal(90, windmill.transform.eulerAngles.z);
    }

    [Fact]
    public void ParticleSortingSetsItsRenderersSlot()
    {
        SpriteRenderer renderer = Add<SpriteRenderer>();
        ParticleSorting sorting = renderer.gameObject.AddComponent<ParticleSorting>();
        sorting.layerName = "Effect";
        sorting.order = 5;
        Host.Frame(0.1f);
        Assert.Equal("Effect", renderer.sortingLayerName);
        Assert.Equal(5, renderer.sortingOrder);
    }
}
