/*
 * Checks the combat scripts frame by frame: a rail sphere's health and label, and a sentry that
 * aims at the closest enemy, fires 17mm clones and stops once no enemy is in range. Each test
 * starts from Host.Reset, builds its objects with Make and advances time with Host.Frame or
 * Host.Run.
 */
using Photon.Pun;
using UnityEngine;
using Xunit;

public class ClashTests
{
    public ClashTests() => Host.Reset();

    [Fact]
    public void Sphere_takes_damage_heals_below_full_and_labels_0_as_dead()
    {
        var (combat, text) = Make.RailSphere();
        Host.Frame();

        // Negative damage heals, but the sphere starts full, so health stays at 600 and healing
        // cannot go past full.
        combat.TakeDamage(-100);
        Assert.Equal(600, combat.currentHealth);
        combat.TakeDamage(250);
        // 600 - 250 + 100 = 450, which the label shows after the next frame.
        combat.TakeDamage(-100);
        Host.Frame();
        Assert.Equal("450", text.text);
        combat.TakeDamage(1000);
        Host.Frame();
        Assert.Equal(0, combat.currentHealth);
        Assert.Equal("*_*", text.text);
    }

    [Fact]
    public void Sentry_aims_at_the_closest_enemy_and_fires_until_it_leaves()
    {
        var (detection, gun) = Make.Sentry(0, 0);
        var far = Make.Avatar("Far", 0, 8, 1);
        var near = Make.Avatar("Near", 3, 1, 1);
        Host.Frame();
        Host.Run(1);
        // A forward x of 1 means the gun faces along x, toward the near avatar rather than the far
        // one.
        Assert.Equal(1, gun.bulletorg.forward.x, 3);
        int shots = Host.Named("17mm(Clone)").Length;
        Assert.InRange(shots, 2, 3);

        Make.MoveTo(near, 30, 0);
        Make.MoveTo(far, 30, 10);
        Host.Run(1);
        // Once both avatars are moved 30 units off, the list is empty and the clone count stops
        // growing, so firing has ended.
        Assert.Empty(detection.Players);
        Assert.Equal(shots, Host.Named("17mm(Clone)").Length);
    }

    [Fact]
    public void Sentry_ignores_teammates_and_turns_from_a_destroyed_enemy_to_the_next()
    {
        var (detection, gun) = Make.Sentry(0, 0);
        // Made with 0 where the enemies have 1, this avatar is left out of the detected list
        // checked below.
        Make.Avatar("Teammate", 3, 0, 0);
        var enemy = Make.Avatar("Enemy", 0, 5, 1);
        var next = Make.Avatar("Next", 6, 1, 1);
        Host.Frame();
        Assert.Equal(new[] { enemy.gameObject, next.gameObject }, detection.Players);

        GameObject.Destroy(enemy.gameObject);
        Host.Frame();
        // Shots are counted only after the destroyed enemy has dropped out, so the growth checked
        // below comes from firing at Next.
        int shots = Host.Named("17mm(Clone)").Length;
        Host.Run(2);
        Assert.Equal(new[] { next.gameObject }, detection.Players);
        Assert.Equal(1, gun.bulletorg.forward.x, 3);
        Assert.True(Host.Named("17mm(Clone)").Length > shots);
    }
}
