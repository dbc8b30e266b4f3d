/*
 * Checks the role-based zone scripts on an avatar: handing bullets to a nearby avatar,
 * regeneration after a 17mm hit, cooldown and ammo zones, a regen zone, the island top and the
 * lift. The local helper saves a role through Make.Player, makes one avatar at the origin and runs
 * a frame. Tests then move that avatar into a zone with Make.MoveTo, press keys and advance time
 * with Host.Run, checking health, ammo, text and position.
 */
using Photon.Pun;
using UnityEngine;
using Xunit;

public class GoldMineTests
{
    public GoldMineTests() => Host.Reset();

    static AvatarCom Avatar(int role)
    {
        Make.Player(role);
        var avatar = Make.Avatar("Avatar", 0, 0, 0);
        Host.Frame();
        return avatar;
    }

    [Fact]
    public void Near_another_avatar_U_spawns_a_cube_for_0_3_s()
    {
        var mine = Make.Avatar("Mine", 0, 0, 0);
        var other = Make.Avatar("Other", 0.8f, 0, 0);
        Make.Add<canIgetsomebulletstonight>(mine.gameObject);
        Make.Add<canIgetsomebulletstonight>(other.gameObject);
        // Marked as not owned here, the other avatar loses its bullet-giving component in the
        // first frame; the check uses == null, as for a destroyed Unity object.
        other.GetComponent<PhotonView>().IsMine = false;
        Host.Frame();
        Assert.True(other.GetComponent<canIgetsomebulletstonight>() == null);
        Assert.Equal("Pres U to give bullets", mine.Gametext.text);

        // One U press gives exactly one cube, and it is gone after 0.3 s, which is 15 frames of
        // 0.02 s.
        Make.Press(KeyCode.U);
        Assert.Single(Host.Named("Cube(Clone)"));
        Host.Run(0.3f);
        Assert.Empty(Host.Named("Cube(Clone)"));

        // Even after a Bullet has sat near the avatar for a frame and been moved away, a U press
        // still yields a single cube.
        var bullet = Make.Thing("Bullet", 0.5f, 0, 0.1f);
        Host.Frame();
        Make.MoveTo(bullet.transform, 20, 0);
        Make.Press(KeyCode.U);
        Assert.Single(Host.Named("Cube(Clone)"));

        // With the other avatar 10 units off, the prompt is cleared.
        Make.MoveTo(other, 10, 0);
        Assert.Equal("", mine.Gametext.text);
    }

    [Fact]
    public void Health_regenerates_30_s_after_the_last_17mm_hit_and_stays_within_500()
    {
        var avatar = Make.Avatar("Avatar", 0, 0, 0);
        Make.Add<canIgetsomebulletstonight>(avatar.gameObject);
        Host.Frame();
        // A 17mm clone touching the avatar counts as the hit from which the 30 s wait is measured.
        Make.Thing("17mm(Clone)", 0, 0, 0.1f);
        Host.Frame();
        avatar.currentHealth = 300;
        // At 29 s after the hit health is unchanged; by 31 s it has gone from 300 to 320.
        Host.Run(29);
        Assert.Equal(300, avatar.currentHealth);
        Host.Run(2);
        Assert.Equal(320, avatar.currentHealth);
        // Sixty more seconds of regeneration would pass 500, but health stops there.
        Host.Run(60);
        Assert.Equal(500, avatar.currentHealth);
    }

    [Fact]
    public void Cooldown_zone_speeds_cooldown_and_marks_artillery_until_left()
    {
        var avatar = Avatar(1);
        Make.Add<ArtilleryMode>(avatar.gameObject);
        // The zone's state field set to 1 gives the cooldown behaviour, seen as the x5 rate, the
        // timer text and the inZone flag.
        Make.Add<cooldownreductionarea>(Make.Thing("Zone", 10, 0, 2), ("state", 1));
        Make.MoveTo(avatar, 10, 0);
        Assert.Equal(5, avatar.cooldownPerSecond);
        Assert.Equal("Cooldown x5\n", avatar.runicTimer.text);
        Assert.True(avatar.GetComponent<ArtilleryMode>().inZone);

        Make.MoveTo(avatar, 0, 0);
        Assert.Equal(1, avatar.cooldownPerSecond);
        Assert.Equal("", avatar.runicTimer.text);
        Assert.False(avatar.GetComponent<ArtilleryMode>().inZone);
    }

    [Fact]
    public void Ammo_zone_gives_each_avatar_within_3_units_3_by_role()
    {
        var avatar = Avatar(1);
        var other = Make.Avatar("Other", 10, 0, 0);
        // State 2 gives the ammo behaviour instead.
        Make.Add<cooldownreductionarea>(Make.Thing("Zone", 10, 0, 2), ("state", 2));
        Host.Frame();
        Make.MoveTo(avatar, 10.5f, 0);
        Assert.Equal((3, 6), (avatar.ammo, other.ammo));

        // After switching to role 4 and clearing runicTimer, a second entry leaves ammo unchanged
        // and sets bulletsToGive to 3 on both avatars.
        Make.MoveTo(avatar, 0, 0);
        Make.Player(4);
        avatar.runicTimer = null;
        Make.MoveTo(avatar, 10.5f, 0);
        Assert.Equal((3, 6), (avatar.ammo, other.ammo));
        Assert.Equal((3, 3), (avatar.bulletsToGive, other.bulletsToGive));
    }

    [Fact]
    public void Regen_zone_heals_5_percent_each_half_second_to_full_and_stops_when_left()
    {
        var avatar = Avatar(1);
        Make.Add<regen>(Make.Thing("Regen", 10, 0, 2));
        avatar.currentHealth = 100;
        Make.MoveTo(avatar, 10, 0);
        // Healing 5 percent of 500 is 25 per half second; 100 + 3 × 25 = 175 after one second
        // inside.
        Host.Run(1);
        Assert.Equal(175, avatar.currentHealth);
        Assert.True(avatar.nearRegen);

        // Two seconds outside leave health at 175 and turn nearRegen off.
        Make.MoveTo(avatar, 0, 0);
        Host.Run(2);
        Assert.Equal(175, avatar.currentHealth);
        Assert.False(avatar.nearRegen);

        Make.MoveTo(avatar, 10, 0);
        // From 175, thirteen heals of 25 reach 500 in 6.5 s, so 10 s ends exactly at full.
        Host.Run(10);
        Assert.Equal(500, avatar.currentHealth);
    }

    [Theory]
    [InlineData(5, 500)]
    [InlineData(4, 0)]
    public void Regen_zone_restocks_roles_1_and_5_once_5_s_after_O(int role, int ammo)
    {
        // A remote avatar, not owned here, stands in the zone and must stay at 0 ammo.
        var remote = Make.Avatar("Remote", 10, 0, 0);
        remote.GetComponent<PhotonView>().IsMine = false;
        var avatar = Avatar(role);
        Make.Add<regen>(Make.Thing("Regen", 10, 0, 2));
        Make.MoveTo(avatar, 10, 0);
        Make.Press(KeyCode.O);
        // Nothing at 4.9 s after O; by 5.1 s role 5 holds 500 and role 4 none.
        Host.Run(4.9f);
        Assert.Equal(0, avatar.ammo);
        Host.Run(0.2f);
        // A second O and six more seconds leave the total unchanged, so the restock happens once.
        Make.Press(KeyCode.O);
        Host.Run(6);
        Assert.Equal((ammo, 0), (avatar.ammo, remote.ammo));
    }

    [Fact]
    public void Island_top_gives_role_4_ten_every_3_s_up_to_30_on_each_visit()
    {
        var avatar = Avatar(4);
        Make.Add<topoftheisland>(Make.Thing("Top", 10, 0, 2));
        Make.MoveTo(avatar, 10, 0);
        Assert.Equal("\n Press U to get large bullets.", avatar.Gametext.text);

        // U gives 10 at once and 10 more every 3 s, stopping at 30 however long the avatar stays.
        Make.Press(KeyCode.U);
        Assert.Equal(10, avatar.ammo);
        Host.Run(3);
        Assert.Equal(20, avatar.ammo);
        Host.Run(10);
        Assert.Equal(30, avatar.ammo);

        Make.MoveTo(avatar, 0, 0);
        Assert.Equal("", avatar.Gametext.text);

        // Leaving and coming back allows another 30: 30 + 30 = 60.
        Make.MoveTo(avatar, 10, 0);
        Make.Press(KeyCode.U);
        Host.Run(10);
        Assert.Equal(60, avatar.ammo);
    }

    [Fact]
    public void Island_top_ignores_other_roles_and_leaving_stops_the_bullets()
    {
        var avatar = Avatar(1);
        Make.Add<topoftheisland>(Make.Thing("Top", 10, 0, 2));
        Make.MoveTo(avatar, 10, 0);
        Make.Press(KeyCode.U);
        Host.Run(10);
        Assert.Equal(0, avatar.ammo);

        // As role 4, pressing U gives the first 10 at once, and leaving before 3 s stops any more.
        Make.Player(4);
        Make.Press(KeyCode.U);
        Make.MoveTo(avatar, 0, 0);
        Host.Run(10);
        Assert.Equal(10, avatar.ammo);
    }

    [Fact]
    public void Lift_takes_role_4_to_the_top_7_s_after_U()
    {
        var avatar = Avatar(4);
        // The second coordinate is z, so the lift's destination stands at z 50.
        var tops = Make.Thing("Tops", 10, 50);
        Make.Add<uptheisland>(Make.Thing("Lift", 10, 0, 2), ("tops", tops.transform));
        Make.MoveTo(avatar, 10, 0);
        Make.Press(KeyCode.U);
        Assert.True(avatar.nearLift);
        Assert.StartsWith("Just imagine it's going up.", avatar.Gametext.text);
        // Still at z 0 at 6.9 s, at the top by 7.1 s, and nearLift is cleared on arrival.
        Host.Run(6.9f);
        Assert.Equal(0, avatar.transform.position.z);
        Host.Run(0.2f);
        Assert.Equal(50, avatar.transform.position.z);
        Assert.False(avatar.nearLift);
    }

    [Fact]
    public void Lift_ignores_other_roles_and_leaving_cancels_it()
    {
        var avatar = Avatar(1);
        Make.Add<uptheisland>(Make.Thing("Lift", 10, 0, 2), ("tops", Make.Thing("Tops", 10, 50).transform));
        Make.MoveTo(avatar, 10, 0);
        Make.Press(KeyCode.U);
        Host.Run(8);
        Assert.Equal(0, avatar.transform.position.z);

        // A role 4 press followed by leaving the lift cancels the trip, so z stays 0.
        Make.Player(4);
        Make.Press(KeyCode.U);
        Make.MoveTo(avatar, 0, 0);
        Host.Run(8);
        Assert.Equal(0, avatar.transform.position.z);
    }
}
