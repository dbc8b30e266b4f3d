/*
 * Checks lobby and player setup: creating and cancelling a room, retrying a taken room name, the
 * saved role reaching the avatar, a default role being written, a newer Playerinfo replacing an
 * older one, and the scene transition trigger.
 */
using System.Linq;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Xunit;

// The stand-ins keep static state: one test at a time, each on a fresh scene and clock.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LobbyTests
{
    public LobbyTests() => Host.Reset();

    /// <summary>
    /// The settings object supplies the 4 that the created room's MaxPlayers is checked against;
    /// start and cancel are wired into the lobby's optional button fields.
    /// </summary>
    static (Photonlobbr lobby, GameObject start, GameObject cancel) Lobby()
    {
        Make.Add<MultiplayerSettings>(Make.Thing("MultiplayerSettings", 0, 0), ("maxPlayers", 4));
        var start = Make.Thing("Start", 0, 0);
        var cancel = Make.Thing("Cancel", 0, 0);
        var lobby = Make.Add<Photonlobbr>(Make.Thing("Lobby", 0, 0), ("optionalstartbutton", start), ("optionalcancelbutton", cancel));
        Host.Frame();
        return (lobby, start, cancel);
    }

    [Fact]
    public void Start_creates_a_room_and_cancel_keeps_it_for_the_next_start()
    {
        var (lobby, start, cancel) = Lobby();
        Assert.True(start.activeSelf);

        // OnStatrclick creates a room named Room plus digits, open and visible, with this client
        // as master.
        lobby.OnStatrclick();
        var room = PhotonNetwork.CurrentRoom;
        Assert.Matches("^Room[0-9]+$", room.Name);
        Assert.Equal((4, true, true), (room.Options.MaxPlayers, room.Options.IsOpen, room.Options.IsVisible));
        Assert.True(PhotonNetwork.IsMasterClient);

        // Cancel leaves the room and shows start again with cancel hidden; the next start gives
        // back the very same room object.
        lobby.OnCancel();
        Assert.Null(PhotonNetwork.CurrentRoom);
        Assert.True(start.activeSelf);
        Assert.False(cancel.activeSelf);

        lobby.OnStatrclick();
        Assert.Same(room, PhotonNetwork.CurrentRoom);
    }

    [Fact]
    public void A_taken_room_name_is_retried_under_a_new_one()
    {
        // Rooms Room0 to Room9899 are made closed and left, so any name below 9900 is taken and
        // the lobby must retry until it lands in 9900 to 9999.
        for (int n = 0; n < 9900; n++)
        {
            PhotonNetwork.CreateRoom("Room" + n, new RoomOptions { IsOpen = false });
            PhotonNetwork.LeaveRoom(true);
        }
        Lobby().lobby.OnStatrclick();
        Assert.InRange(int.Parse(PhotonNetwork.CurrentRoom.Name.Substring(4)), 9900, 9999);
    }

    [Fact]
    public void The_saved_role_reaches_the_avatar()
    {
        var avatar = Make.Avatar("Avatar", 0, 0, 0);
        Make.Player(3);
        Host.Frame();
        // Role 3, saved after the avatar exists, still reaches both returnchra and myrole after
        // one frame.
        Assert.Equal(3, avatar.GetComponent<AvatarSetup>().returnchra());
        Assert.Equal(3, avatar.myrole());
    }

    [Fact]
    public void With_no_saved_role_0_is_written_back()
    {
        // Without Make.Player no role is saved, so after a frame the role reads 0 and the MyChar
        // key now exists.
        Make.Add<Playerinfo>(Make.Thing("Playerinfo", 0, 0));
        Host.Frame();
        Assert.Equal(0, Playerinfo.PI.role);
        Assert.True(PlayerPrefs.HasKey("MyChar"));
    }

    [Fact]
    public void A_newer_Playerinfo_replaces_the_older()
    {
        var older = Make.Player(1);
        Host.Frame();
        var newer = Make.Player(2);
        Host.Frame();
        // Checked with == null, as Unity does for a destroyed object.
        Assert.True(older == null);
        Assert.Same(newer, Playerinfo.PI);
        Assert.Equal(2, Playerinfo.PI.role);
    }

    [Fact]
    public void Scene_transition_sets_the_Start_trigger()
    {
        var animator = Make.Thing("Fade", 0, 0).AddComponent<Animator>();
        // startTransition sets the animator's Start bool.
        Make.Add<SceneTransition>(Make.Thing("SceneTransition", 0, 0), ("transition", animator)).startTransition();
        Assert.True(animator.GetBool("Start"));
    }
}
