using UnityEngine;
using Xunit;

/// <summary>Bullet, CamFollow, Music, ParticlesTimer and Sword, with the boss switched off.</summary>
public class ScriptTests : SceneTest
{
    /// <summary>
    /// The base constructor's first frame already ran the boss's Start; from here on no frame
    /// reaches it, so it neither moves nor fires.
    /// </summary>
    public ScriptTests() => scene.wizard.SetActive(false);

    GameObject Spawn(GameObject prefab) => Object.Instantiate(prefab, new Vector3(3, 4, 0), Quaternion.identity);

    /// <summary>
    /// special is set after the clone's Awake, which Instantiate runs, and before its Start in the
    /// next frame.
    /// </summary>
    Sword Swing(bool special = false)
    {
        var sword = scene.Swing().GetComponent<Sword>();
        sword.special = special;
        return sword;
    }

    [Fact]
    public void BulletExpiresAfterTwoSecondsWithItsEffect()
    {
        var bullet = Spawn(scene.projectile);
        // 1.5 s leaves the bullet alive with no spark; the next 0.5 s ends its two seconds and
        // leaves one spark where it was spawned.
        Engine.RunFrame(1.5f);
        Assert.True(bullet != null);
        Assert.Empty(Object.FindObjectsOfType<ParticlesTimer>());
        Engine.RunFrame(0.5f);
        Assert.True(bullet == null);
        Assert.Equal(new Vector3(3, 4, 0), Assert.Single(Object.FindObjectsOfType<ParticlesTimer>()).transform.position);
    }

    [Fact]
    public void BulletIsDestroyedByAWallOnly()
    {
        var bullet = Spawn(scene.projectile);
        Scene.Trigger(bullet, scene.player);
        // A zero frame applies any queued destroy; the Player contact must leave the bullet, and
        // the Wall must not.
        Engine.RunFrame(0);
        Assert.True(bullet != null);
        Assert.Empty(Object.FindObjectsOfType<ParticlesTimer>());
        Scene.Trigger(bullet, scene.wall);
        Engine.RunFrame(0);
        Assert.True(bullet == null);
        Assert.Equal(new Vector3(3, 4, 0), Assert.Single(Object.FindObjectsOfType<ParticlesTimer>()).transform.position);
    }

    [Fact]
    public void CameraFollowsThePlayer()
    {
        // The camera takes the Player's x and y and sits 5 behind in z: (1, 2, 0) gives (1, 2,
        // -5), and (-3, 4, 1) gives (-3, 4, -4).
        Assert.Equal(new Vector3(1, 2, -5), scene.camera.transform.position);
        scene.player.transform.position = new Vector3(-3, 4, 1);
        Engine.RunFrame(0.1f);
        Assert.Equal(new Vector3(-3, 4, -4), scene.camera.transform.position);
    }

    [Fact]
    public void MusicSurvivesASceneChangeAndIsNotRestartedWhilePlaying()
    {
        var music = scene.music.GetComponent<Music>();
        var source = scene.music.GetComponent<AudioSource>();
        music.PlayMusic();
        // Play resets time to 0, so reading 3 afterwards shows the second call did not restart the
        // clip.
        source.time = 3;
        music.PlayMusic();
        Assert.True(source.isPlaying);
        Assert.Equal(3, source.time);
        Engine.LoadScene();
        Assert.True(scene.music != null);
        Assert.True(scene.player == null);
        music.StopMusic();
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void ParticlesAreDestroyedWhenTheirTimerRunsDown()
    {
        var burst = Spawn(scene.burst);
        Engine.RunFrame(0.5f);
        Assert.True(burst != null);
        Engine.RunFrame(0.5f);
        Assert.True(burst == null);
    }

    [Fact]
    public void OrdinarySwingEndsAfterItsTimeAndFreesThePlayer()
    {
        var sword = Swing();
        Engine.RunFrame(0.1f);
        Assert.True(sword != null);
        // After 0.1 s the swing is still on and attackDir is unset; by 0.2 s the swing is gone and
        // attackDir reads 5.
        Assert.Equal(0, AttackDir);
        Engine.RunFrame(0.1f);
        Assert.True(sword == null);
        Assert.Equal(5, AttackDir);
        Assert.True(Player.canMove && Player.canAttack);
        Assert.Empty(Bursts);
    }

    [Fact]
    public void SpecialSwingOutlivesTheOrdinaryTimeAndEndsWithAWhiteBurst()
    {
        var sword = Swing(special: true);
        Engine.RunFrame(0.2f);
        Assert.True(sword != null);
        Assert.Equal(5, AttackDir);
        Assert.False(Player.canAttack);
        Engine.RunFrame(0.9f);
        Assert.True(sword == null);
        Assert.True(Player.canAttack);
        Assert.False(Player.canMove);
        AssertBurst(Assert.Single(Bursts), Color.white, 1);
    }

    [Fact]
    public void SwordHittingAWallEndsTheSwingWithAWhiteBurst()
    {
        var sword = Swing();
        Scene.Trigger(sword.gameObject, scene.wall);
        Engine.RunFrame(0);
        Assert.True(sword == null);
        AssertBurst(Assert.Single(Bursts), Color.white, 1);
        Assert.True(Player.canMove && Player.canAttack);
        Assert.Equal(5, AttackDir);
    }

    [Fact]
    public void SwordHitBurstsRedAndKeepsTheSwing()
    {
        var sword = Swing();
        // Called directly, outside any frame; the zero frame then shows that the red hit burst
        // does not end the swing.
        sword.DamageParticles();
        Engine.RunFrame(0);
        Assert.True(sword != null);
        AssertBurst(Assert.Single(Bursts), Color.red, 0.7f);
        Assert.True(Player.canAttack);
        Assert.False(Player.canMove);
        Assert.Equal(5, AttackDir);
    }

    [Fact]
    public void CrabKillBurstIsSizedByTheCrab()
    {
        scene.blueCrabs[0].SetActive(true);
        scene.blueCrabs[1].SetActive(true);
        scene.blueCrabs[0].GetComponent<Crab>().crabDeathParticlesSize = 2;
        scene.blueCrabs[1].GetComponent<Crab>().crabDeathParticlesSize = 3;
        // The crab is passed in, and the burst's size of 3 shows that it comes from that crab
        // rather than from the first one.
        Swing().CrabDeathParticles(scene.blueCrabs[1]);
        AssertBurst(Assert.Single(Bursts), Color.red, 3);
        Assert.True(Player.canAttack);
        Assert.Equal(5, AttackDir);
    }
}
