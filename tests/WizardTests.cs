/*
 * Checks the boss while it is active in the scene: its patrol and shots, how walls, doors and the
 * Player change it, what sword hits cost, when minion waves come on and what its death leaves. Hit
 * stands in for a sword blow.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WizardTests : SceneTest
{
    readonly Wizard boss;

    public WizardTests() => boss = scene.wizard.GetComponent<Wizard>();

    static Rigidbody2D[] Projectiles => Object.FindObjectsOfType<Rigidbody2D>();

    /// <summary>
    /// The sword's collider goes to the wizard outside a frame; the zero frame then applies the
    /// destroys that the hit queued.
    /// </summary>
    GameObject Hit()
    {
        var sword = scene.Swing();
        Scene.Trigger(scene.wizard, sword);
        Engine.RunFrame(0);
        return sword;
    }

    [Fact]
    public void PatrolTurnsClockwiseEveryTwoSeconds()
    {
        var seen = new List<string>();
        for (int i = 0; i < 8; i++)
        {
            Engine.RunFrame(1);
            var position = scene.wizard.transform.position;
            seen.Add($"{boss.direction} {scene.wizard.GetComponent<Animator>().GetInteger("dir")} {position.x} {position.y}");
        }
        // Codes 0, 3, 1 and 2 are up, right, down and left; each even second turns the boss, and
        // that frame's one-unit step already takes the new way, tracing a square back to (0, 0).
        Assert.Equal(new[] { "0 0 0 1", "3 3 1 1", "3 3 2 1", "1 1 2 0", "1 1 2 -1", "2 2 1 -1", "2 2 0 -1", "0 0 0 0" }, seen);
    }

    // The shot leaves in the frame that also turns the boss, so it goes the way of the new code.
    [Theory]
    [InlineData(0, 1, 0)]
    [InlineData(3, 0, -1)]
    [InlineData(1, -1, 0)]
    [InlineData(2, 0, 1)]
    public void FacingShotEveryTwoSecondsGoesTheWayItFaces(int direction, float x, float y)
    {
        boss.direction = direction;
        // 1.75 s plus 0.25 s reach the two-second turn; before drops the earlier shots, and the
        // new shot must move at thrust 5 the way of the new code.
        Engine.RunFrame(1.75f);
        var before = Projectiles;
        Engine.RunFrame(0.25f);
        Assert.Equal(new Vector2(x, y) * 5, Assert.Single(Projectiles.Except(before)).velocity);
    }

    [Fact]
    public void AnyOtherCodeStandsStillWithNoFacingShot()
    {
        // 7 is none of the four codes, so after two seconds the test expects no turn, no facing
        // shot and no move.
        boss.direction = 7;
        Engine.RunFrame(1.75f);
        var before = Projectiles;
        Engine.RunFrame(0.25f);
        Assert.Empty(Projectiles.Except(before));
        Assert.Equal(7, boss.direction);
        Assert.Equal(new Vector3(0, 0, 0), scene.wizard.transform.position);
    }

    [Fact]
    public void SpecialAttackFiresTwoRandomShotsEveryHalfSecond()
    {
        Engine.RunFrame(0.25f);
        Assert.Empty(Projectiles);
        Engine.RunFrame(0.25f);
        Assert.Equal(2, Projectiles.Length);
        Engine.RunFrame(0.5f);
        Assert.Equal(4, Projectiles.Length);
        var pushes = new[] { Vector2.up * 5, Vector2.down * 5, Vector2.left * 5, Vector2.right * 5 };
        Assert.All(Projectiles, p => Assert.Contains(p.velocity, pushes));
    }

    [Fact]
    public void WallOrDoorReversesItAndFurtherContactsWaitTwoTenthsOfASecond()
    {
        // Collide needs only the door's tag. After a reversal, contacts within 0.2 s are ignored:
        // 0.15 s is too soon and 0.25 s is not. Up and down swap, as do left and right.
        var door = new GameObject("Door") { tag = "Door" };
        Scene.Collide(scene.wizard, scene.wall);
        Assert.Equal(1, boss.direction);
        Engine.RunFrame(0.15f);
        Scene.Collide(scene.wizard, door);
        Assert.Equal(1, boss.direction);
        Engine.RunFrame(0.1f);
        Scene.Collide(scene.wizard, door);
        Assert.Equal(0, boss.direction);
        Engine.RunFrame(0.25f);
        boss.direction = 2;
        Scene.Collide(scene.wizard, scene.wall);
        Assert.Equal(3, boss.direction);
    }

    [Fact]
    public void TouchingThePlayerCostsOneHealthOnlyWithoutIniframes()
    {
        Scene.Collide(scene.wizard, scene.player);
        Assert.Equal(4, Player.currentHealth);
        Assert.True(Player.iniframes);
        // No frame runs between the touches, so iniframes stays set and the second touch costs
        // nothing.
        Scene.Collide(scene.wizard, scene.player);
        Assert.Equal(4, Player.currentHealth);
        Assert.Equal(0, boss.direction);
    }

    [Fact]
    public void SwordHitCostsOneHealthAndActivatesEachWaveOnce()
    {
        Assert.True(Hit() == null);
        Assert.Equal(15, boss.health);
        AssertBurst(Assert.Single(Bursts), Color.red, 0.7f);
        Assert.True(Player.canMove && Player.canAttack);
        Assert.Equal(5, AttackDir);
        // The first wave comes on at the first hit. Later hits bring the next waves by health 10
        // and by health 5, but they never turn the switched-off blue crab back on.
        Assert.Equal("2/0/0", scene.WavesActive);
        scene.blueCrabs[0].SetActive(false);
        for (int i = 0; i < 5; i++) Hit();
        Assert.Equal("1/1/0", scene.WavesActive);
        for (int i = 0; i < 5; i++) Hit();
        Assert.Equal("1/1/1", scene.WavesActive);
    }

    [Fact]
    public void DeathBurstsTheBossAndEveryMinionLeft()
    {
        foreach (var minion in scene.blueCrabs.Concat(scene.moreCrabs).Concat(scene.dragons)) minion.SetActive(true);
        // Destroy waits for the frame below, so this crab is gone before the hit and leaves no
        // burst.
        Object.Destroy(scene.blueCrabs[0]);
        scene.wizard.transform.position = new Vector3(2, 3, 0);
        boss.health = 1;
        Engine.RunFrame(0);
        Hit();
        Assert.True(scene.wizard == null);
        Assert.Equal("0/0/0", scene.WavesActive);
        // Sorted so that the order the bursts were made does not matter: two crabs at 0.5, the
        // dragon at 1.5 and the boss at 3, with no 0.7 hit burst.
        Assert.Equal(new[] { 0.5f, 0.5f, 1.5f, 3 }, Bursts.Select(b => b.sizeOverLifetime.xMultiplier).OrderBy(s => s));
        Assert.All(Bursts, b => Assert.Equal(Color.red, b.main.startColor));
        Assert.Equal(new Vector3(2, 3, 0), Bursts.Single(b => b.sizeOverLifetime.xMultiplier == 3).transform.position);
    }
}
