/*
 * Checks the power-rune wheel: five hits on the lit rune give one team double damage for 60 s,
 * hits on unlit runes are ignored, N forces the result and flashes the runes, and the spin mode
 * follows the match timer. The constructor joins a room named Runes after the reset. Hit places a
 * bullet on a rune for one frame, then destroys it and runs one more frame.
 */
using System.Linq;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Xunit;

public class RuneTests
{
    public RuneTests()
    {
        Host.Reset();
        PhotonNetwork.CreateRoom("Runes", new RoomOptions());
    }

    static Color ColourOf(GameObject thing) => thing.GetComponent<MeshRenderer>().material.color;

    static void Hit(GameObject rune)
    {
        var bullet = Make.Thing("Bullet", rune.transform.position.x, 0, 0.1f, "bullets");
        Host.Frame();
        GameObject.Destroy(bullet);
        Host.Frame();
    }

    [Fact]
    public void Five_hits_on_the_lit_rune_give_the_chosen_team_double_damage_for_60_s()
    {
        var main = Make.RuneWheel(true);
        // With RuneWheel(true) the avatar made with 0 gains double damage; with false, in the N
        // test, the one made with 1 does.
        var chosen = Make.Avatar("Front", -50, 0, 0);
        var other = Make.Avatar("Back", -60, 0, 1);
        Host.Run(10);
        // After 10 s exactly one rune is green; its arm is red and every other arm is white.
        var lit = main.powerunes.Single(r => ColourOf(r) == Color.green);
        Assert.All(main.powerunes, r => Assert.Equal(r == lit ? Color.red : Color.white, ColourOf(r.GetComponent<powerune>().myArm)));

        for (int hit = 1; hit <= 5; hit++)
        {
            // Single asserts each time that exactly one rune is green, and each hit turns that
            // rune red.
            lit = main.powerunes.Single(r => ColourOf(r) == Color.green);
            Hit(lit);
            Assert.Equal(Color.red, ColourOf(lit));
        }
        Assert.Equal((true, false), (chosen.doubledamage, other.doubledamage));
        // Still on at 59 s, off at 60 s.
        Host.Run(59);
        Assert.True(chosen.doubledamage);
        Host.Run(1);
        Assert.False(chosen.doubledamage);
    }

    [Fact]
    public void A_hit_on_a_rune_that_is_not_green_does_not_count()
    {
        var main = Make.RuneWheel(true);
        Host.Frame();
        var white = main.powerunes.First(r => ColourOf(r) == Color.white);
        Hit(white);
        // howmanyhit stays 0 and the white rune keeps its colour.
        Assert.Equal(0, main.howmanyhit());
        Assert.Equal(Color.white, ColourOf(white));
    }

    [Fact]
    public void N_forces_the_count_and_the_runes_flash()
    {
        var main = Make.RuneWheel(false);
        var front = Make.Avatar("Front", -50, 0, 0);
        var back = Make.Avatar("Back", -60, 0, 1);
        Host.Frame();
        Make.Press(KeyCode.N);
        Assert.Equal((false, true), (front.doubledamage, back.doubledamage));
        // N turns every rune red; 0.2 s later, ten frames, all are white again.
        Assert.All(main.powerunes, r => Assert.Equal(Color.red, ColourOf(r)));
        Host.Run(0.2f);
        Assert.All(main.powerunes, r => Assert.Equal(Color.white, ColourOf(r)));
    }

    [Fact]
    public void Double_damage_ends_after_60_s_past_a_tagged_object_without_an_avatar_and_a_destroyed_avatar()
    {
        Make.RuneWheel(true);
        Make.Avatar("Timer", -50, 0, 1);
        Host.Frame();
        // A tagged Decoy without an avatar script and an avatar destroyed mid-effect must not keep
        // double damage from ending at 60 s.
        Make.Thing("Decoy", -40, 0, 0, "Avatar");
        var gone = Make.Avatar("Gone", -60, 0, 0);
        var last = Make.Avatar("Last", -70, 0, 0);
        Host.Frame();
        Make.Press(KeyCode.N);
        Assert.True(last.doubledamage);
        GameObject.Destroy(gone.gameObject);
        Host.Run(60);
        Assert.False(last.doubledamage);
    }

    [Fact]
    public void A_client_that_is_not_the_master_syncs_spin_mode_and_the_flash()
    {
        // Leaving the room makes this client not the master; spin mode still becomes 1 and N still
        // flashes the runes.
        PhotonNetwork.LeaveRoom();
        var main = Make.RuneWheel(true);
        Make.Avatar("Avatar", -50, 0, 0);
        Host.Run(0.5f);
        Assert.Equal(1, main.GetComponent<spinbit>().spinmode);
        Make.Press(KeyCode.N);
        Assert.All(main.powerunes, r => Assert.Equal(Color.red, ColourOf(r)));
    }

    [Fact]
    public void Spin_mode_follows_the_match_timer()
    {
        var wheel = Make.RuneWheel(true).GetComponent<spinbit>();
        Host.Frame();
        // Mode 2 before any avatar, 1 within 0.5 s after one appears, then 2 with the timer at 360
        // after 60 s, 1 after 120 more and 3 after 60 more; the wheel has turned meanwhile.
        Assert.Equal(2, wheel.spinmode);
        var avatar = Make.Avatar("Avatar", -50, 0, 0);
        Host.Run(0.5f);
        Assert.Equal(1, wheel.spinmode);
        var facing = wheel.transform.forward;
        Host.Run(60);
        Assert.Equal((2, "360"), (wheel.spinmode, avatar.timeronTop.text));
        Assert.NotEqual(facing, wheel.transform.forward);
        Host.Run(120);
        Assert.Equal(1, wheel.spinmode);
        Host.Run(60);
        Assert.Equal(3, wheel.spinmode);
    }
}
