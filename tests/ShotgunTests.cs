/*
 * Loads the shotgun preview scene for each test, finds the preview camera, its Animation and the
 * gun's Animation, steps one frame and sets the field of view to 40. Each test then presses
 * on-screen buttons through Scenes.Click and steps frames, checking which clip the gun and camera
 * play and what field of view the camera has. Run takes round(seconds / 0.02) frames, so
 * Run(0.36f) is 18 frames, and these counts pin exact clip boundaries.
 */
using UnityEngine;
using Xunit;

public class ShotgunTests : SceneTest {
    readonly Camera camera;
    readonly Animation gun, cameraClip;

    public ShotgunTests() {
        Scenes.ShotgunPreview();
        camera = GameObject.Find("Preview Camera").GetComponent<Camera>();
        cameraClip = camera.GetComponent<Animation>();
        gun = GameObject.Find("Shotgun").GetComponent<Animation>();
        Host.Frame(0.02f);
        // Any 50 read after a click must come from the click, since the view was moved away from
        // 50 here.
        camera.fieldOfView = 40;
    }

    static void Click(string button) => Scenes.Click(button, 0.02f);

    [Fact]
    public void RandomFireFiresThenIdles() {
        Click("random fire (3)");
        Assert.Equal((50f, "fire"), (camera.fieldOfView, gun.playing));
        // A click plus 18 frames still shows fire, and the very next frame must switch to idle.
        Run(0.36f);
        Assert.Equal("fire", gun.playing);
        Host.Frame(0.02f);
        Assert.Equal("idle", gun.playing);
    }

    [Fact]
    public void ReloadFadesIntoTheReloadCycle() {
        Click("reload");
        Assert.Equal((50f, "reloadCycle"), (camera.fieldOfView, gun.playing));
    }

    [Fact]
    public void DrawHolsterHolstersThenDrawsAndIdles() {
        Click("draw/holster");
        Run(2);
        Assert.Equal("holster", gun.playing);
        Click("draw/holster");
        Run(1.26f);
        Assert.Equal("draw", gun.playing);
        Host.Frame(0.02f);
        Assert.Equal("idle", gun.playing);
    }

    [Fact]
    public void RunFadesIntoRunning() {
        Click("run");
        Assert.Equal((50f, "running"), (camera.fieldOfView, gun.playing));
    }

    [Fact]
    public void AimInZoomsToThirtyAndAimOutBackToFiftyOnlyInThePlayerView() {
        camera.fieldOfView = 50;
        Click("Aim in & out");
        Assert.Equal("aimIn", gun.playing);
        Run(0.46f);
        // The camera clip starts after a delay: none after 23 frames, then camAimIn with the view
        // at 49 two frames later.
        Assert.Null(cameraClip.playing);
        Run(0.04f);
        Assert.Equal(("camAimIn", 49f), (cameraClip.playing, camera.fieldOfView));
        Run(0.38f);
        Assert.Equal(30, camera.fieldOfView);
        Run(0.2f);
        Assert.Equal(30, camera.fieldOfView);
        Click("Aim in & out");
        Assert.Equal(("aimOut", "camAimOut", 31f), (gun.playing, cameraClip.playing, camera.fieldOfView));
        Run(0.6f);
        Assert.Equal(50, camera.fieldOfView);
        // In the world model view the view stays at 50 even though aimOut and camAimOut are
        // reported as playing.
        Click("player/world model");
        Click("Aim in & out");
        Run(1);
        Assert.Equal(("aimOut", "camAimOut", 50f), (gun.playing, cameraClip.playing, camera.fieldOfView));
    }

    [Fact]
    public void AimShotFiresAtOnceWhenAimedAndAimsInFirstWhenNot() {
        Click("Aim shot");
        Assert.Equal("aimIn", gun.playing);
        Run(0.5f);
        Assert.Equal("camAimIn", cameraClip.playing);
        Run(0.72f);
        Assert.Equal("aimIn", gun.playing);
        Host.Frame(0.02f);
        Assert.Equal("aimPump", gun.playing);
        // Forcing idle shows that the aimed state is not read from the playing clip, because the
        // next aim shot still pumps at once.
        gun.Play("idle");
        Click("Aim shot");
        Assert.Equal("aimPump", gun.playing);
    }

    [Fact]
    public void PlayerWorldModelSwapsTheShownParts() {
        Click("player/world model");
        Assert.Equal(new[] { true, false, false, false }, Shown());
        Click("player/world model");
        Assert.Equal(new[] { false, true, true, true }, Shown());
    }

    static bool[] Shown() => System.Array.ConvertAll(new[] { "SG_HP", "hands", "shell", "SGmesh" }, part => GameObject.Find(part).GetComponent<Renderer>().enabled);
}
