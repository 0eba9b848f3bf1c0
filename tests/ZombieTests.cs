/*
 * Spawns zombies from the Scenes.Zombie prefab, either directly or through a ZombieCreator
 * spawner, and steps 0.02-second frames to check spawn timing, the zombieState machine, the
 * reaction to a barrier and explosion damage. State numbers index Clips, so each state is checked
 * against the clip it must play. Movement is checked along the zombie's forward axis, which is +x
 * under FacingX and +z under identity.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ZombieTests : SceneTest {
    /// <summary>
    /// A 90-degree turn about Y, which sends local forward +z to world +x.
    /// </summary>
    static readonly Quaternion FacingX = new Quaternion(0, MathF.Sqrt(0.5f), 0, MathF.Sqrt(0.5f));
    static readonly string[] Clips = { "idle", "shamble", "walk", "fallToFace", "beginToCrawl", "crawl", "standUp", "fallBack", "hit1", "hit2", "attack1", "attack2", "run" };

    static ZombieCreator Spawner(params GameObject[] createThis) {
        var spawner = new GameObject("Spawner", typeof(ZombieCreator)).GetComponent<ZombieCreator>();
        // Spawned zombies are expected at this y and z, with this rotation and an x within 5 of 2.
        spawner.transform.position = new Vector3(2, 0.5f, 3);
        spawner.transform.rotation = FacingX;
        spawner.createThis = createThis;
        return spawner;
    }

    static ZombieBasicBehavior Zombie(Quaternion rotation) =>
        ((GameObject)UnityEngine.Object.Instantiate(Scenes.Zombie(), new Vector3(0, 0.5f, 0), rotation)).GetComponent<ZombieBasicBehavior>();

    static bool Plays(ZombieBasicBehavior zombie, string clip) => zombie.Zombie.GetComponent<Animation>().IsPlaying(clip);

    static void Near(float expected, float actual) => Assert.InRange(actual, expected - 1e-3f, expected + 1e-3f);

    [Fact]
    public void SpawnerMakesOneZombieEveryPointTwoSecondsAfterTheFirstSecond() {
        Spawner(Scenes.Zombie());
        var seen = new HashSet<GameObject>();
        var times = new List<float>();
        // 200 frames is 4 seconds; Where(seen.Add) yields each clone only on the frame it first
        // appears, since HashSet.Add returns false for repeats.
        for (int frame = 1; frame <= 200; frame++) {
            Host.Frame(0.02f);
            foreach (var zombie in Named("Zombie(Clone)").Where(seen.Add)) {
                times.Add(frame * 0.02f);
                Assert.InRange(zombie.transform.position.x, -3, 7);
                Assert.Equal((0.5f, 3f), (zombie.transform.position.y, zombie.transform.position.z));
                Assert.Equal(FacingX, zombie.transform.rotation);
            }
        }
        Assert.InRange(times[0], 1.01f, 1.03f);
        Assert.All(times.Zip(times.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 0.199f, 0.221f));
        // The first clone appears at frame 51, then about every 0.2 seconds: 1.02 plus 13 gaps of
        // 0.2 is 3.62, within the 4 seconds.
        Assert.Equal(14, times.Count);
    }

    [Fact]
    public void SpaceAddsNineCopiesOfOnePrefabAheadOfTheSpawner() {
        var runner = Scenes.Zombie();
        runner.name = "Runner";
        // Two prefabs are offered, but the burst must use just one, so all nine clones share a
        // name.
        Spawner(Scenes.Zombie(), runner);
        Input.PressKey("space");
        Host.Frame(0.02f);
        var burst = Host.Live.Where(go => go.name.EndsWith("(Clone)") && go.GetComponent<ZombieBasicBehavior>()).ToList();
        Assert.Equal(9, burst.Count);
        Assert.Single(burst.Select(go => go.name).Distinct());
        Assert.All(burst, go => Assert.InRange(go.transform.position.x, -3, 7));
        Assert.All(burst, go => Assert.InRange(go.transform.position.z, 3, 16));
        // A second frame must neither destroy any of the nine, checked through Unity's
        // destroyed-object test, nor add more.
        Host.Frame(0.02f);
        Assert.Equal(9, burst.Count(go => go));
        Assert.Equal(9, Host.Live.Count(go => go.GetComponent<ZombieBasicBehavior>()));
    }

    [Fact]
    public void ZombieWearsABodyAndWalksForwardUntilItsFirstStateChangeAfterThreeSeconds() {
        var zombie = Zombie(FacingX);
        Run(2.9f);
        Assert.Equal(2, zombie.zombieState);
        Assert.True(Plays(zombie, "walk"));
        // Walking moves 1 unit a second, so 2.9 seconds along +x puts the zombie at x 2.9.
        Near(2.9f, zombie.transform.position.x);
        Near(0, zombie.transform.position.z);
        Assert.Same(zombie.transform, zombie.Zombie.transform.parent);
        // The body is a child at the parent's position, compared as formatted text rather than as
        // exact floats.
        Assert.Equal(zombie.transform.position.ToString(), zombie.Zombie.transform.position.ToString());
        // About 0.1 seconds are left of the first three-second countdown; 0.2 seconds later it has
        // been reloaded with a longer value.
        Assert.InRange(zombie.stateChangerCD, 0.05f, 0.15f);
        Run(0.2f);
        Assert.InRange(zombie.stateChangerCD, 0.3f, 2.5f);
    }

    [Fact]
    public void StatesFollowTheTablesWithTheirClipsAndSpeeds() {
        // A fixed seed makes the 120-second walk through the states repeatable, so all eight
        // states are reached.
        UnityEngine.Random.InitState(3);
        var zombie = Zombie(Quaternion.identity);
        // Allowed moves besides staying put; states 3 to 6 form a fall, crawl and stand-up chain
        // that ends in idle.
        var next = new Dictionary<int, int[]> {
            [0] = new[] { 0, 1, 2, 12 }, [1] = new[] { 0, 1, 2, 3, 12 }, [2] = new[] { 0, 1, 2, 3, 12 }, [12] = new[] { 2, 3, 12 },
            [3] = new[] { 4 }, [4] = new[] { 5, 6 }, [5] = new[] { 5, 6 }, [6] = new[] { 0 },
        };
        var seen = new HashSet<int>();
        int state = 2;
        for (int frame = 0; frame < 6000; frame++) {
            float z = zombie.transform.position.z;
            Host.Frame(0.02f);
            Assert.True(zombie.zombieState == state || next[state].Contains(zombie.zombieState), $"{state} to {zombie.zombieState}");
            state = zombie.zombieState;
            seen.Add(state);
            Assert.True(Plays(zombie, Clips[state]));
            // The per-frame z step is 0.06 when running (3 units a second), 0.02 for shamble, walk
            // and crawl, and none otherwise.
            Near(state == 12 ? 0.06f : state is 1 or 2 or 5 ? 0.02f : 0, zombie.transform.position.z - z);
        }
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 12 }, seen.OrderBy(s => s));
    }

    [Fact]
    public void ABarrierStartsTheAttackChain() {
        var zombie = Zombie(Quaternion.identity);
        var log = new StringWriter();
        // Console output is captured to check the barrier message, and it is restored before the
        // assert.
        Console.SetOut(log);
        Scenes.Box(new GameObject("Barrier", typeof(BoxCollider)), "barrier", new Vector3(0, 1, 3.01f), new Vector3(20, 2, 1));
        Run(2.0f);
        Assert.Equal(2, zombie.zombieState);
        Host.Frame(0.02f);
        // Attack1 (state 10) starts one frame after two seconds of walking toward the barrier.
        Assert.Equal(10, zombie.zombieState);
        float z = zombie.transform.position.z;
        for (int step = 0; step < 10; step++) {
            Run(0.5f);
            Assert.True(Plays(zombie, Clips[zombie.zombieState]));
            Assert.InRange(zombie.zombieState, 10, 11);
        }
        Assert.Equal(z, zombie.transform.position.z);
        while (zombie.zombieState != 10 || zombie.stateChangerCD < 0.4f) Host.Frame(0.02f);
        float timer = zombie.stateChangerCD;
        // A second barrier during an attack must not reset the timer, which only runs down one
        // frame, and must log nothing more.
        Scenes.Box(new GameObject("Barrier", typeof(BoxCollider)), "barrier", new Vector3(0, 1, 3), new Vector3(20, 2, 1));
        Host.Frame(0.02f);
        Near(timer - 0.02f, zombie.stateChangerCD);
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Equal("Barrier found" + Environment.NewLine, log.ToString());
    }

    [Fact]
    public void ExplosionsWithinTheHitCooldownBleedButCostNoHp() {
        var zombie = Zombie(Quaternion.identity);
        var explosion = Scenes.Explosion();
        Host.Frame(0.02f);
        // Explosions 0.2 and 0.4 seconds after the first cost no HP, so the hit cooldown outlasts
        // 0.4 seconds, yet each one bleeds.
        for (int contact = 0; contact < 3; contact++) {
            UnityEngine.Object.Instantiate(explosion, zombie.transform.position, Quaternion.identity);
            Run(0.2f);
        }
        Assert.Equal(2, zombie.HP);
        Assert.Equal(3, Named("Blood(Clone)").Count);
    }

    [Fact]
    public void ExplosionsBleedAndHitTwiceThenKill() {
        // Kept to show that zeroing the clone's collider leaves the prefab's collider untouched.
        var prefab = Scenes.Zombie();
        var zombie = Zombie(Quaternion.identity);
        var explosion = Scenes.Explosion();
        Host.Frame(0.02f);
        for (int hit = 1; hit <= 2; hit++) {
            UnityEngine.Object.Instantiate(explosion, zombie.transform.position, Quaternion.identity);
            Host.Frame(0.02f);
            // HP drops to 2, then 1, with one Blood clone per hit at the zombie's position; a hit
            // clip follows a frame later, and idle follows after 0.7 seconds.
            Assert.Equal(3 - hit, zombie.HP);
            Assert.Equal(hit, Named("Blood(Clone)").Count);
            Assert.Equal(zombie.transform.position.ToString(), Named("Blood(Clone)").Last().transform.position.ToString());
            Host.Frame(0.02f);
            Assert.True(Plays(zombie, "hit1") || Plays(zombie, "hit2"));
            Run(0.7f);
            Assert.Equal(0, zombie.zombieState);
        }
        // The third hit kills: fallBack plays and the collider shrinks to zero.
        UnityEngine.Object.Instantiate(explosion, zombie.transform.position, Quaternion.identity);
        Host.Frame(0.02f);
        Host.Frame(0.02f);
        Assert.True(Plays(zombie, "fallBack"));
        Assert.Equal(0, zombie.GetComponent<BoxCollider>().size.magnitude);
        Assert.Equal(1, prefab.GetComponent<BoxCollider>().size.x);
        Assert.Equal(3, Named("Blood(Clone)").Count);
        UnityEngine.Object.Instantiate(explosion, zombie.transform.position, Quaternion.identity);
        // An explosion on the dead zombie adds no blood; the zombie lasts 64 more frames and is
        // destroyed with its body on the next one.
        Run(1.28f);
        Assert.True(zombie);
        Assert.Equal(3, Named("Blood(Clone)").Count);
        Host.Frame(0.02f);
        Assert.False(zombie);
        Assert.False(zombie.Zombie);
    }
}
