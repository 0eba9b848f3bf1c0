// The host's part: builds the two scenes that the scripts are written for in code, runs each for
// some seconds of frames with scripted input, and prints what happens.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builders for the scenes that Main and the tests run; each one sets fields on its GameObject and
/// returns it, so the calls can be nested.
/// </summary>
public static class Scenes {
    /// <summary>A prefab stays out of the frame loop; its copies run.</summary>
    public static GameObject Prefab(string name, params Type[] components) {
        var prefab = new GameObject(name, components);
        // Host.Frame, GameObject.Find, Raycast and the trigger checks look only at active objects,
        // so the prefab is seen by none of them.
        prefab.SetActive(false);
        return prefab;
    }

    public static GameObject Timed(GameObject go, float destroyTime) {
        // Needs a destroyThisTimed on the object; without one, GetComponent gives null and this
        // line throws.
        go.GetComponent<destroyThisTimed>().destroyTime = destroyTime;
        return go;
    }

    public static GameObject Box(GameObject go, string tag, Vector3 position, Vector3 size) {
        go.tag = tag;
        go.transform.position = position;
        // The box is centred on the position with the full size, so a ground at y -0.5 and 1 high
        // has its top face at y 0.
        go.GetComponent<BoxCollider>().size = size;
        return go;
    }

    public static GameObject Zombie() {
        var zombie = Prefab("Zombie", typeof(BoxCollider), typeof(ZombieBasicBehavior));
        var behavior = zombie.GetComponent<ZombieBasicBehavior>();
        // Points at the prefab's own collider, so each copy that Instantiate makes gets its own
        // collider here, not the prefab's.
        behavior.myBoxCollider = zombie.GetComponent<BoxCollider>();
        behavior.createThis = new[] { Prefab("Body A", typeof(Animation)), Prefab("Body B", typeof(Animation)) };
        // The body and blood prefabs are inactive too; copies keep pointing at these same prefabs.
        behavior.blood = Prefab("Blood", typeof(destroyThisTimed));
        return zombie;
    }

    /// <summary>On layer 2, "Ignore Raycast", so that the mouse's ray passes through it.</summary>
    public static GameObject Explosion() {
        // Set at the origin, because Instantiate places each copy where it is dropped; 3 by 2 by 3
        // is the space the explosion fills there.
        var explosion = Box(Timed(Prefab("Explosion", typeof(BoxCollider), typeof(destroyThisTimed)), 0.5f), "explo", default, new Vector3(3, 2, 3));
        explosion.layer = 2;
        return explosion;
    }

    public static Camera MainCamera(Vector3 position, Vector3 lookAt) {
        // The tag makes this the camera that Camera.main returns.
        var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        camera.transform.position = position;
        // LookAt works from the current position, so the position must be set first.
        camera.transform.LookAt(lookAt);
        return camera.GetComponent<Camera>();
    }

    public static void ZombieField() {
        // Looks down from (0, 20, -8) along (0, -20, 16) onto the middle of the ground.
        Camera camera = MainCamera(new Vector3(0, 20, -8), new Vector3(0, 0, 8));
        // The ground runs from -20 to 20 in x and from -12 to 28 in z, with its top at y 0.
        Box(new GameObject("Ground", typeof(BoxCollider)), "Untagged", new Vector3(0, -0.5f, 8), new Vector3(40, 1, 40));
        Box(new GameObject("Barrier", typeof(BoxCollider)), "barrier", new Vector3(0, 1, 15), new Vector3(20, 2, 1));
        var marker = new GameObject("Marker");
        var mouse = new GameObject("Mouse", typeof(Raycast)).GetComponent<Raycast>();
        mouse.moveThis = marker;
        // Each scorch lasts 1 s.
        mouse.createThis = new[] { Timed(Prefab("Scorch", typeof(destroyThisTimed)), 1) };
        mouse.explosion = Explosion();
        var spawner = new GameObject("Spawner", typeof(ZombieCreator));
        spawner.transform.position = new Vector3(0, 0.5f, 0);
        // The array holds the inactive Zombie prefab; FieldLine counts its copies by the name
        // "Zombie(Clone)".
        spawner.GetComponent<ZombieCreator>().createThis = new[] { Zombie() };
        // FieldLine reads the "FPS Display" object, which appears only after the counter has run
        // for about a second.
        new GameObject("FPS", typeof(ShowFps));
        var board = new GameObject("Board", typeof(LookAtCamera));
        board.transform.position = new Vector3(8, 2, 16);
        board.GetComponent<LookAtCamera>().cameraToLookAt = camera;
        var pointer = new GameObject("Pointer", typeof(LookatTarget));
        pointer.transform.position = new Vector3(-8, 3, 16);
        pointer.GetComponent<LookatTarget>().lookatTarget = marker;
        var sign = new GameObject("Sign", typeof(Renderer), typeof(GetRandomTexture), typeof(KicsitMozgatoBasz));
        // Named textures, so that Main can print which one the sign got.
        sign.GetComponent<GetRandomTexture>().textures = new[] { new Texture { name = "moss" }, new Texture { name = "rust" }, new Texture { name = "stone" } };
    }

    public static void ShotgunPreview() {
        var view = new GameObject("Preview Camera", typeof(Camera), typeof(Animation), typeof(SG_preview));
        // Starts at 50, not the Camera default of 60, so that changes show in the printed lines.
        view.GetComponent<Camera>().fieldOfView = 50;
        view.GetComponent<SG_preview>().target = new GameObject("Shotgun", typeof(Animation));
        // Loose objects that SG_preview and PreviewLine find by name.
        foreach (var part in new[] { "SG_HP", "hands", "shell", "SGmesh" }) new GameObject(part, typeof(Renderer));
        // SG_HP starts hidden, so the printed "shown" list starts without it.
        GameObject.Find("SG_HP").GetComponent<Renderer>().enabled = false;
    }

    /// <summary>SG_preview's buttons, in order, with the middle of each in GUI points (origin top left).</summary>
    public static readonly (string name, float x, float y)[] PreviewButtons = {
        ("random fire (3)", 70, 22), ("reload", 175, 22), ("draw/holster", 277, 22), ("run", 360, 22),
        ("Aim in & out", 440, 22), ("Aim shot", 545, 22), ("player/world model", 660, 22),
    };

    /// <summary>Clicks a preview button: a frame with the left button pressed, then one with it released.</summary>
    public static void Click(string button, float dt) {
        // First throws if no button has that name.
        var (_, x, y) = PreviewButtons.First(b => b.name == button);
        // Input uses bottom-left pixels and GUI.Button flips them back; for example, y 22 becomes
        // 600 - 22 = 578, which reads as 22 again.
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Input.SetMouseButton(0, true);
        // A click counts only on a frame where the button is held and was not held the frame
        // before.
        Host.Frame(dt);
        Input.SetMouseButton(0, false);
        // Releasing on a second frame lets the next Click count as a fresh press.
        Host.Frame(dt);
    }
}

public static class Program {
    /// <summary>
    /// 0.05 s per frame, 20 frames a second.
    /// </summary>
    const float Dt = 0.05f;

    public static void Main() {
        Console.WriteLine("== Zombie field");
        // A fixed seed makes every run's random picks the same.
        UnityEngine.Random.InitState(7);
        Scenes.ZombieField();
        // 320 frames, 16 s in all.
        for (int frame = 1; frame <= 320; frame++) {
            float t = frame * Dt;
            // At 1.5 s; a pressed key lasts one frame, since each frame's end clears it.
            if (frame == 30) Input.PressKey("space");
            // The left button is held from just after 8 s to the end.
            Input.SetMouseButton(0, t > 8);
            // The mouse sweeps sideways at a fixed height: x = 400 + 250 sin(t / 4), reaching 650
            // at about 6.3 s and about 211 at 16 s.
            Input.mousePosition = new Vector3(400 + 250 * MathF.Sin(t / 4), 365, 0);
            Host.Frame(Dt);
            // Checked after frame 1, by which time Start has run.
            if (frame == 1) Console.WriteLine("Sign shows " + GameObject.Find("Sign").GetComponent<Renderer>().material.mainTexture.name);
            // A line every 40 frames, every 2 s.
            if (frame % 40 == 0) Console.WriteLine(FieldLine(t));
        }
        // Clears the field so that none of its scripts run in the preview, and restarts the clock
        // from 0.
        Host.Reset();
        Console.WriteLine("== Shotgun preview");
        Scenes.ShotgunPreview();
        var view = GameObject.Find("Preview Camera");
        string last = "";
        float lastFov = 0, shownFov = 0;
        // Seven buttons, 40 frames each: 280 frames, 14 s.
        for (int frame = 0; frame < 7 * 40; frame++) {
            if (frame % 40 == 0) {
                string button = Scenes.PreviewButtons[frame / 40].name;
                Console.WriteLine($"click \"{button}\"");
                Scenes.Click(button, Dt);
                // Click has already run two frames, so the extra count keeps each button at 40
                // frames; for example, the click at frame 0 uses frames 0 and 1, and the loop goes
                // on at 2.
                frame++;
            } else Host.Frame(Dt);
            // The field of view is shown where it settles, not at each step of a zoom.
            string now = PreviewLine(view);
            float fov = view.GetComponent<Camera>().fieldOfView;
            // A zoom counts as settled when the value equals the previous frame's; for example,
            // 50, 45, 40, 40 prints at the second 40 only.
            if (now != last || (fov == lastFov && fov != shownFov)) {
                // The time is the stub clock, counted from the Reset.
                Console.WriteLine($"  {Time.realtimeSinceStartup:F2}s {now}, fieldOfView {fov}");
                last = now;
                shownFov = fov;
            }
            // Updated on every frame, printed or not.
            lastFov = fov;
        }
    }

    static string FieldLine(float t) {
        // Copies carry the name "(Clone)"; the prefab itself is inactive and left out of Live.
        var zombies = Host.Live.Where(go => go.name == "Zombie(Clone)").Select(go => go.GetComponent<ZombieBasicBehavior>()).ToList();
        var fps = GameObject.Find("FPS Display");
        // The printed line labels zombieState 10 and 11 as attacking and 7 as dying.
        return $"{t:F1}s: {zombies.Count} zombies ({zombies.Count(z => z.zombieState >= 10 && z.zombieState <= 11)} attacking, {zombies.Count(z => z.zombieState == 7)} dying), "
            + $"{Host.Live.Count(go => go.name == "Explosion(Clone)")} explosions, marker at {GameObject.Find("Marker").transform.position}, "
            + $"board faces {Forward("Board")}, pointer faces {Forward("Pointer")}, sign at {GameObject.Find("Sign").transform.position}, {(fps ? fps.GetComponent<GUIText>().text : "")}";
    }

    /// <summary>
    /// The +z axis, the one that LookAt turns toward its point.
    /// </summary>
    static Vector3 Forward(string name) => GameObject.Find(name).transform.rotation * new Vector3(0, 0, 1);

    static string PreviewLine(GameObject view) {
        // Lists the parts whose renderer is enabled, in this fixed order.
        var shown = new[] { "SG_HP", "hands", "shell", "SGmesh" }.Where(part => GameObject.Find(part).GetComponent<Renderer>().enabled);
        // The camera's animation is null until something plays on it, and it prints as "-".
        return $"shotgun {GameObject.Find("Shotgun").GetComponent<Animation>().playing}, camera {view.GetComponent<Animation>().playing ?? "-"}, shown {string.Join(" ", shown)}";
    }
}
