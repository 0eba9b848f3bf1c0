/*
 * Builds small scenes with the Scenes helpers, drives them with set input and Host.Frame or Run,
 * and checks the numbers that the field's scripts produce: where the mouse's ray lands, which way
 * the looking scripts face, which texture is picked, how the sign creeps and what the FPS text
 * reads. Each expected vector below is worked out from the scene's own positions, so moving any
 * object or the camera changes them.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FieldTests : SceneTest {
    /// <summary>
    /// Compares within 0.001 in length, so float error in the quaternion and ray math does not fail
    /// a test.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, $"{actual} is not {expected}");

    static Vector3 Forward(GameObject go) => go.transform.rotation * new Vector3(0, 0, 1);

    static GameObject Marker() {
        // The camera looks down at 45 degrees, toward the origin.
        Scenes.MainCamera(new Vector3(0, 10, -10), new Vector3(0, 0, 0));
        // The ground's top face is at y 0, from -10 to 10 in x and z.
        Scenes.Box(new GameObject("Ground", typeof(BoxCollider)), "Untagged", new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20));
        // The crate fills y 0 to 1 and -0.5 to 0.5 in x and z.
        Scenes.Box(new GameObject("Crate", typeof(BoxCollider)), "Untagged", new Vector3(0, 0.5f, 0), new Vector3(1, 1, 1));
        var marker = new GameObject("Marker");
        var mouse = new GameObject("Mouse", typeof(Raycast)).GetComponent<Raycast>();
        mouse.moveThis = marker;
        mouse.createThis = new[] { Scenes.Prefab("Scorch", typeof(destroyThisTimed)) };
        mouse.explosion = Scenes.Explosion();
        return marker;
    }

    [Fact]
    public void MarkerFollowsTheMouseAndTheHeldButtonDropsAnExplosionEveryTenthOfASecond() {
        var marker = Marker();
        // With a field of view of 60 and an aspect of 4:3, pixel (600, 300) gives the local ray
        // (0.385, 0, 1); from y 10 that ray meets the ground after 14.14 units, at x 5.443 and z
        // 0, past the crate.
        Input.mousePosition = new Vector3(600, 300, 0);
        Host.Frame(0.02f);
        Near(new Vector3(5.4433f, 0, 0), marker.transform.position);
        // Without the button, the marker moves but nothing is dropped.
        Assert.Empty(Named("Explosion(Clone)"));
        Input.SetMouseButton(0, true);
        Host.Frame(0.02f);
        // The first frame with the button down drops one scorch and one explosion where the marker
        // is.
        Near(marker.transform.position, Assert.Single(Named("Scorch(Clone)")).transform.position);
        Near(marker.transform.position, Assert.Single(Named("Explosion(Clone)")).transform.position);
        Run(0.08f);
        Assert.Single(Named("Explosion(Clone)"));
        // After 0.14 s in all, a second drop has come.
        Run(0.06f);
        Assert.Equal(2, Named("Scorch(Clone)").Count);
        Assert.Equal(2, Named("Explosion(Clone)").Count);
    }

    [Fact]
    public void RayStopsAtTheFirstBoxItEntersAndAMissMovesAndDropsNothing() {
        var marker = Marker();
        Input.mousePosition = new Vector3(400, 300, 0);
        Host.Frame(0.02f);
        // The centre pixel sends the ray down the camera's forward axis; it enters the crate's
        // near face at z -0.5 and y 0.5 before it would reach the ground at z 0.
        Near(new Vector3(0, 0.5f, -0.5f), marker.transform.position);
        // Near the top of the screen, the ray reaches y 0 only beyond z 10, off the ground, so it
        // hits nothing.
        Input.mousePosition = new Vector3(400, 599, 0);
        Input.SetMouseButton(0, true);
        Run(0.2f);
        // The marker stays where the last hit put it, and the held button drops nothing.
        Near(new Vector3(0, 0.5f, -0.5f), marker.transform.position);
        Assert.Empty(Named("Explosion(Clone)"));
    }

    [Fact]
    public void LookAtCameraTurnsAboutYAloneToFaceTheCamera() {
        var camera = Scenes.MainCamera(new Vector3(3, 10, 7), default);
        var board = new GameObject("Board", typeof(LookAtCamera));
        board.transform.position = new Vector3(1, 2, 1);
        board.GetComponent<LookAtCamera>().cameraToLookAt = camera;
        Host.Frame(0.02f);
        // The camera is (2, 8, 6) away from the board; with y dropped, the board faces (2, 0, 6).
        Near(new Vector3(2, 0, 6).normalized, Forward(board));
        camera.transform.position = new Vector3(-3, -8, -1);
        Host.Frame(0.02f);
        // The camera is now (-4, -10, -2) away, so the board faces (-4, 0, -2) even though the
        // camera is below it.
        Near(new Vector3(-4, 0, -2).normalized, Forward(board));
    }

    [Fact]
    public void LookatTargetPointsAtItsTargetWhereverItMoves() {
        var target = new GameObject("Target");
        target.transform.position = new Vector3(2, 3, 4);
        var pointer = new GameObject("Pointer", typeof(LookatTarget));
        pointer.transform.position = new Vector3(1, 1, 1);
        pointer.GetComponent<LookatTarget>().lookatTarget = target;
        Host.Frame(0.02f);
        // The target is (1, 2, 3) away; after it moves, it is (0, -5, 0) away, straight below.
        Near(new Vector3(1, 2, 3).normalized, Forward(pointer));
        target.transform.position = new Vector3(1, -4, 1);
        Host.Frame(0.02f);
        Near(new Vector3(0, -1, 0), Forward(pointer));
    }

    [Fact]
    public void GetRandomTextureShowsTheTexturePickedByTheRoll() {
        // Reseeding with the same seed lets the test draw the roll that the script will get.
        UnityEngine.Random.InitState(5);
        float roll = UnityEngine.Random.value;
        UnityEngine.Random.InitState(5);
        var textures = new[] { new Texture(), new Texture(), new Texture() };
        var sign = new GameObject("Sign", typeof(Renderer), typeof(GetRandomTexture));
        sign.GetComponent<GetRandomTexture>().textures = textures;
        Host.Frame(0.02f);
        // Roll maps to index Ceil(roll * 3) - 1; for example, 0.5 gives Ceil(1.5) = 2, so index 1.
        Assert.Same(textures[(int)MathF.Ceiling(roll * 3) - 1], sign.GetComponent<Renderer>().material.mainTexture);
    }

    [Fact]
    public void KicsitMozgatoBaszCreepsAndSnapsEachAxisBack() {
        var sign = new GameObject("Sign", typeof(KicsitMozgatoBasz));
        sign.transform.position = new Vector3(1, 2, 3);
        Run(0.5f);
        // After 0.5 s, x and z have each grown by 0.005, a rate of 0.01 per second.
        Near(new Vector3(1.005f, 2, 3.005f), sign.transform.position);
        Run(0.26f);
        // By 0.76 s, z has snapped back to 3 while x has gone on creeping.
        Assert.InRange(sign.transform.position.z, 3, 3.001f);
        Assert.InRange(sign.transform.position.x, 1.0075f, 1.008f);
        Run(0.3f);
        // By 1.06 s, x has snapped back too.
        Assert.InRange(sign.transform.position.x, 1, 1.001f);
    }

    [Fact]
    public void ShowFpsReadsEachWindowAndGoesWithTheCounter() {
        var counter = new GameObject("FPS", typeof(ShowFps));
        Run(0.9f, 1f / 30);
        // Before a second has passed, there is no display yet.
        Assert.Null(GameObject.Find("FPS Display"));
        Run(0.2f, 1f / 30);
        var display = GameObject.Find("FPS Display");
        Assert.Equal(HideFlags.HideAndDontSave, display.hideFlags);
        Assert.Equal(new Vector2(5, 55), display.GetComponent<GUIText>().pixelOffset);
        Assert.Matches(new Regex(@"^\d+\.\dms \d+\.\d\dFPS$"), display.GetComponent<GUIText>().text);
        Run(2, 1f / 30);
        // Steady frames of 1/30 s read as 33.3 ms and 30 FPS once a whole window has run at that
        // rate.
        Assert.Equal("33.3ms 30.00FPS", display.GetComponent<GUIText>().text);
        Run(2.5f, 1f / 20);
        // At 1/20 s per frame, the text reads 50.0 ms and 20 FPS.
        Assert.Equal("50.0ms 20.00FPS", display.GetComponent<GUIText>().text);
        UnityEngine.Object.Destroy(counter);
        // The display goes with the counter in the same frame's destroys.
        Host.Frame(0.05f);
        Assert.False(display);
        Assert.Null(GameObject.Find("FPS Display"));
    }
}
