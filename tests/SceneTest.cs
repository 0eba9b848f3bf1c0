using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene.</summary>
public abstract class SceneTest {
    protected SceneTest() => Host.Reset();

    protected static void Run(float seconds, float dt = 0.02f) {
        for (int i = 0; i < System.Math.Round(seconds / dt); i++) Host.Frame(dt);
    }

    protected static List<GameObject> Named(string name) => Host.Live.Where(go => go.name == name).ToList();
}
