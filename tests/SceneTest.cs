using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a new scene, built and started as the example builds it.</summary>
public abstract class SceneTest
{
    protected readonly Scene scene;

    protected SceneTest()
    {
        Engine.LoadScene();
        scene = new Scene();
        Engine.RunFrame(0);
    }

    protected PlayerMovment Player => scene.player.GetComponent<PlayerMovment>();
    protected int AttackDir => scene.player.GetComponent<Animator>().GetInteger("attackDir");
    protected static ParticleSystem[] Bursts => Object.FindObjectsOfType<ParticleSystem>();

    protected static void AssertBurst(ParticleSystem burst, Color color, float size)
    {
        var sizes = burst.sizeOverLifetime;
        Assert.Equal(color, burst.main.startColor);
        Assert.Equal(new[] { size, size, size }, new[] { sizes.xMultiplier, sizes.yMultiplier, sizes.zMultiplier });
    }
}
