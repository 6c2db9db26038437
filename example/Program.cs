// The start: does the engine's part for the scripts on the stand-in in stubs/ (see README).
using System;
using Assets.Scripts.Logic;
using UnityEngine;
using UnityEngine.SceneManagement;

// Grid step in world units: Make scales every cell index by it, so Block(8, 0) sits at x 1.6.
// Block's collider is one cell wide.
const float cell = 0.2f;
// These are set by the Main builder and read by the key loop. They stay null until the first
// Host.Frame builds Main, and are bound again each time Main is rebuilt.
TOSelect walker = null;
Mill mill = null;
Windmill windmill = null;
VoiceJump voice = null;
LifeActive life_active = null;
LifeDestory life_destory = null;
Renderer sorted = null;

// The stub's GameObject constructor adds the object to Host.objects, so whatever is made here
// belongs to the scene being built and goes when another scene loads.
GameObject Make(float x, float y, bool active = true)
{
    GameObject o = new GameObject();
    o.transform.position = new Vector3(x * cell, y * cell, 0);
    o.SetActive(active);
    return o;
}
T Add<T>(float x, float y) where T : Component, new() => Make(x, y).AddComponent<T>();
// The collider reaches half a cell each way from its centre, so Physics2D.OverlapPoint finds it
// for a BlockCheck one cell off. An inactive block is not found until it is shown.
GameObject Block(float x, float y, bool active = true)
{
    GameObject o = Make(x, y, active);
    o.AddComponent<BoxCollider2D>().size = new Vector2(cell, cell);
    return o;
}

// A floor with a gap at 8 and a wall at each end; the walker at 2; the mill at 6, whose bridge
// fills the gap.
Host.scenes["Main"] = () =>
{
    // Floor cells 0 to 12 on row 0, leaving cell 8 empty.
    for (int i = 0; i <= 12; i++)
        if (i != 8)
            Block(i, 0);
    Block(0, 1);
    Block(12, 1);
    walker = Add<TOSelect>(2, 1);
    walker.speed_move = cell;
    // Each probe gets its own object, parented to the walker before its offset is set. The offset
    // is therefore kept as localPosition and follows the walker; with the walker at cell 2,
    // Probe(1, 0) checks cell 3 of row 1.
    BlockCheck Probe(float x, float y)
    {
        BlockCheck probe = Add<BlockCheck>(0, 0);
        probe.transform.parent = walker.transform;
        probe.transform.localPosition = new Vector3(x * cell, y * cell, 0);
        return probe;
    }
    walker.left_check = Probe(-1, 0);
    walker.right_check = Probe(1, 0);
    walker.bottom_check = Probe(0, -1);
    walker.move_audio = walker.gameObject.AddComponent<AudioSource>();
    walker.sprite_renderer = walker.gameObject.AddComponent<SpriteRenderer>();
    walker.start_effect = Make(0, 0, false);
    // The mill's own collider at cell 6 of the walker's row stops it from the right. The hidden
    // brige at cell 8 is what fills the floor gap.
    mill = Block(6, 1).AddComponent<Mill>();
    mill.need_lightstone_num = 2;
    mill.sprie_renderer1 = mill.gameObject.AddComponent<SpriteRenderer>();
    mill.sprie_renderer2 = mill.gameObject.AddComponent<SpriteRenderer>();
    mill.effect1 = Make(6, 2, false);
    mill.effect2 = Make(6, 2, false);
    mill.brige = Block(8, 0, false);
    windmill = Add<Windmill>(10, 4);
    windmill.angle = 90;
    voice = Add<VoiceJump>(0, 4);
    voice.audiosource = voice.gameObject.AddComponent<AudioSource>();
    voice.restart_time = 1;
    life_active = Add<LifeActive>(3, 4);
    life_active.delay = 0.5f;
    life_active.gameobject = Make(3, 4, false);
    life_destory = Add<LifeDestory>(4, 4);
    life_destory.life = 1;
    sorted = Add<SpriteRenderer>(5, 4);
    ParticleSorting sorting = sorted.gameObject.AddComponent<ParticleSorting>();
    sorting.layerName = "Effect";
    sorting.order = 5;
};

// TO stands on the goal of scene 11; the win effect glides the camera to it.
Host.scenes["Level"] = () =>
{
    TO to = Add<TO>(5, 5);
    WinLogic goal = Add<WinLogic>(5, 5);
    goal.to_transform = to.transform;
    goal.to_logic = to;
    goal.sceneid = 11;
    goal.unlock_sceneid = 12;
    goal.enter_effect = Make(5, 5, false);
    goal.win_effect = Make(5, 5, false);
    WinEffect effect = goal.win_effect.AddComponent<WinEffect>();
    effect.time_camera = 1;
    effect.life_time = 1;
    effect.main_camera = Add<Camera>(0, 0).gameObject;
    effect.main_camera.transform.position = new Vector3(0, 0, -10);
    effect.to_transform = to.transform;
    effect.to_sprie_renderer = to.gameObject.AddComponent<SpriteRenderer>();
};

// LoadScene only records the name. This first frame finds no objects to run and then builds Main,
// so Main's Start calls run in the frame of the first key.
SceneManager.LoadScene("Main");
Host.Frame(0.1f);
int read;
// Stops at end of input, or once walker.Quit reaches Application.Quit and sets Host.quit.
while (!Host.quit && (read = Console.Read()) != -1)
{
    char key = (char)read;
    // Line ends are skipped so that pressing Enter adds no frame.
    if (key == '\n' || key == '\r')
        continue;
    // 'a' and 'd' reach TOSelect as keys held for this frame only, since each Host.Frame replaces
    // Input.pressed.
    KeyCode[] keys = key == 'a' ? new[] { KeyCode.A } : key == 'd' ? new[] { KeyCode.D } : new KeyCode[0];
    if (key == '<')
        walker.MoveLeft();
    if (key == '>')
        walker.MoveRight();
    if (key == 'l')
        mill.Activate();
    if (key == 'r')
        RoleMgr.Instance.Reset();
    if (key == 'q')
        walker.Quit();
    // Loading Level destroys every Main object, leaving the references stale. The wait ends when
    // WinEffect, after the goal's win, loads Main again and the builder assigns a new walker.
    if (key == 'w')
    {
        TOSelect before = walker;
        SceneManager.LoadScene("Level");
        while (walker == before)
            Host.Frame(0.1f);
    }
    // The key's own frame; after 'w' it is the rebuilt Main's first frame, which runs its Start
    // calls.
    Host.Frame(0.1f, keys);
    RoleData data = RoleMgr.Instance.roledata;
    // destroyed uses Object's bool conversion, which is false once Destroy has run; facing reads
    // flipX, which a D press sets.
    Console.WriteLine($"{key}: x={walker.transform.position.x:0.0} y={walker.transform.position.y:0.0} facing={(walker.sprite_renderer.flipX ? "right" : "left")}"
        + $" mill needs {mill.need_lightstone_num} windmill={windmill.transform.eulerAngles.z} voice={voice.audiosource.playCount}"
        + $" target={life_active.gameobject.activeSelf} destroyed={!life_destory.gameObject} sorting={sorted.sortingLayerName}/{sorted.sortingOrder}"
        + $" unlocked=[{string.Join(",", data.unlock_unfinish_scenes)}] finished=[{string.Join(",", data.unlock_finish_scenes)}]");
}
