/*
 * Checks that a timed-destroy copy lives out its time and then leaves the scene.
 */
using UnityEngine;
using Xunit;

public class DestroyThisTimedTests : SceneTest {
    [Fact]
    public void RemovesItsObjectDestroyTimeSecondsAfterItStarts() {
        var blood = Object.Instantiate(Scenes.Prefab("Blood", typeof(destroyThisTimed)), new Vector3(1, 0, 2), Quaternion.identity);
        Host.Frame(0.1f);
        // With the default destroyTime, the copy is still there 4.9 s into the run and gone by 5.1
        // s.
        Run(4.8f, 0.1f);
        Assert.True(blood);
        Run(0.2f, 0.1f);
        Assert.False(blood);
        Assert.Empty(Named("Blood(Clone)"));
    }
}
