// The start: does the engine's part for the game's scripts, one map at a time. It builds a map's objects
// with the real scripts, sets their fields as the inspector would, runs the stand-in's frames with a
// player's key presses and moves, and prints what the player sees.
// dotnet run --project example -- [lobby|goldmine|clash|runes|targets]
using System;
using System.Linq;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// With no arguments every map runs, in this order; an unknown name prints "no such map" and
    /// the loop goes on to the next name.
    /// </summary>
    public static void Main(string[] args)
    {
        foreach (var map in args.Length > 0 ? args : new[] { "lobby", "goldmine", "clash", "runes", "targets" })
        {
            // Removes every object and pending destroy, clears the pressed keys, saved prefs and
            // Photon rooms, and zeroes the frame count, so no object or room from one map reaches
            // the next.
            Host.Reset();
            Console.WriteLine("== " + map);
            switch (map)
            {
                case "lobby": Lobby(); break;
                case "goldmine": GoldMine(); break;
                case "clash": Clash(); break;
                case "runes": Runes(); break;
                case "targets": Targets(); break;
                default: Console.WriteLine("no such map"); break;
            }
        }
    }

    /// <summary>
    /// Stamps each line with the game clock, six characters wide with two decimals: 3.5 seconds
    /// prints as "  3.50s".
    /// </summary>
    static void Say(string what) => Console.WriteLine($"  {Time.time,6:0.00}s  {what}");

    static void Lobby()
    {
        // The role is saved before the Playerinfo is added; no behaviour added here runs Awake or
        // Start until the Host.Frame below, so every object the map needs is built first.
        Make.Player(2);
        Make.Add<MultiplayerSettings>(Make.Thing("MultiplayerSettings", 0, 0), ("maxPlayers", 4));
        var start = Make.Thing("Start", 0, 0);
        var cancel = Make.Thing("Cancel", 0, 0);
        var lobby = Make.Add<Photonlobbr>(Make.Thing("Lobby", 0, 0), ("optionalstartbutton", start), ("optionalcancelbutton", cancel));
        Host.Frame();
        Say($"role {Playerinfo.PI.role} loaded; connected, start button shown: {start.activeSelf}");
        // Called directly, as a press of the start button would be; the stub's callbacks run
        // before the call returns, so CurrentRoom can be read on the next line.
        lobby.OnStatrclick();
        var room = PhotonNetwork.CurrentRoom;
        Say($"start: created {room.Name} for {room.Options.MaxPlayers} players, open {room.Options.IsOpen}, visible {room.Options.IsVisible}");
        lobby.OnCancel();
        Say($"cancel: in a room {PhotonNetwork.CurrentRoom != null}, start button shown: {start.activeSelf}");
        lobby.OnStatrclick();
        // CurrentRoom.Name throws if this second start leaves the player outside a room.
        Say($"start again: joined {PhotonNetwork.CurrentRoom.Name}");
        var animator = Make.Thing("Fade", 0, 0).AddComponent<Animator>();
        Make.Add<SceneTransition>(Make.Thing("SceneTransition", 0, 0), ("transition", animator)).startTransition();
        Say($"scene transition: trigger Start set {animator.GetBool("Start")}");
    }

    static void GoldMine()
    {
        // Role 1 is saved before the first frame, so myrole on the lines below reads it.
        Make.Player(1);
        var miner = Make.Avatar("Miner", 0, 0, 0);
        var friend = Make.Avatar("Friend", 20, 0, 0);
        Make.Add<ArtilleryMode>(miner.gameObject);
        Make.Add<canIgetsomebulletstonight>(miner.gameObject);
        Make.Add<canIgetsomebulletstonight>(friend.gameObject);
        // Set before the first frame, since the scripts' Awake and Start run only then and must
        // already see another player's view.
        friend.GetComponent<PhotonView>().IsMine = false;
        // Each zone has radius 2 and an avatar 0.5, so an avatar is inside within 2.5 units; the
        // zones stand 100 units apart, so the Miner touches at most one at a time.
        Make.Add<regen>(Make.Thing("Regen zone", 100, 0, 2));
        Make.Add<cooldownreductionarea>(Make.Thing("Cooldown zone", 200, 0, 2), ("state", 1));
        Make.Add<cooldownreductionarea>(Make.Thing("Ammo zone", 300, 0, 2), ("state", 2));
        Make.Add<topoftheisland>(Make.Thing("Island top", 400, 0, 2));
        var tops = Make.Thing("Tops", 500, 100);
        Make.Add<uptheisland>(Make.Thing("Lift", 500, 0, 2), ("tops", tops.transform));
        Host.Frame();
        Say($"Miner plays role {miner.myrole()}; Friend's bullet giving is gone (not mine): {friend.GetComponent<canIgetsomebulletstonight>() == null}");

        miner.currentHealth = 200;
        // MoveTo runs one frame, which sends the zone's OnTriggerEnter; Run(2) then runs 2 /
        // deltaTime frames, rounded.
        Make.MoveTo(miner, 100, 0);
        Host.Run(2);
        Say($"regen zone: health 200 -> {miner.currentHealth} after 2 s");
        Host.Run(3);
        Make.Press(KeyCode.O);
        Host.Run(5);
        Say($"health {miner.currentHealth}; O pressed 5 s ago: ammo {miner.ammo}");
        Make.MoveTo(miner, 200, 0);
        Say($"cooldown zone: rate x{miner.cooldownPerSecond}, \"{miner.runicTimer.text.Trim()}\", artillery in zone {miner.GetComponent<ArtilleryMode>().inZone}");
        Make.MoveTo(miner, 0, 0);
        Say($"left: rate x{miner.cooldownPerSecond}, artillery in zone {miner.GetComponent<ArtilleryMode>().inZone}");

        // Friend at 301 and Miner at 300.2 are 0.8 apart, under the 1.0 of their two radii, so
        // they touch each other as well as the zone at 300.
        Make.MoveTo(friend, 301, 0);
        int minerAmmo = miner.ammo, friendAmmo = friend.ammo;
        Make.MoveTo(miner, 300.2f, 0);
        Say($"ammo zone, entering beside Friend: Miner +{miner.ammo - minerAmmo}, Friend +{friend.ammo - friendAmmo}; \"{miner.Gametext.text}\"");
        Make.Press(KeyCode.U);
        Say($"U: {Host.Named("Cube(Clone)").Length} Cube spawned");
        Host.Run(0.3f);
        Say($"0.3 s later: {Host.Named("Cube(Clone)").Length} Cube left");
        Make.MoveTo(friend, 20, 0);
        Say($"Friend walked off: \"{miner.Gametext.text}\"");

        // Saves role 4 and adds a second Playerinfo in the middle of the map.
        Make.Player(4);
        Make.MoveTo(miner, 400, 0);
        Say($"role {miner.myrole()} at the island top: \"{miner.Gametext.text.Trim()}\"");
        Make.Press(KeyCode.U);
        Host.Run(7);
        Say($"U, 7 s: ammo {miner.ammo}; \"{miner.Gametext.text}\"");
        Make.MoveTo(miner, 500, 0);
        Make.Press(KeyCode.U);
        Say($"lift, U: \"{miner.Gametext.text.Replace("\n", "")}\"");
        Host.Run(7);
        Say($"7 s later Miner stands at {miner.transform.position}");

        // The 17mm clone is blank, so a collider is added for it to overlap; it stands at the Tops
        // point (500, 0, 100) that the lift was given.
        var bullet = PhotonNetwork.Instantiate("17mm", new Vector3(500, 0, 100), Quaternion.identity, 0);
        bullet.AddComponent<Collider>();
        Host.Frame();
        // The destroy takes effect at the end of the next frame, and a touching pair with a
        // destroyed side gets no OnTriggerExit.
        GameObject.Destroy(bullet);
        // Set after the hit, so the later readings start from a known 300.
        miner.currentHealth = 300;
        Host.Run(29);
        Say($"hit by a 17mm, 29 s later: health {miner.currentHealth}");
        Host.Run(3);
        Say($"out of combat 30 s: health {miner.currentHealth}");
        Host.Run(30);
        Say($"30 s more: health {miner.currentHealth}");
    }

    static void Clash()
    {
        var (combat, label) = Make.RailSphere();
        // The sentry stands at x 50 with a 10-unit range; its muzzle is kept to print where it
        // ends up facing.
        var muzzle = Make.Sentry(50, 0).gun.bulletorg;
        // Enemy (team 1) and Friend (team 0, the sentry's team) start about 50 units from the
        // sentry, outside its reach of 10 + 0.5.
        var enemy = Make.Avatar("Enemy", 100, 0, 1);
        var friend = Make.Avatar("Friend", 100, 20, 0);
        Host.Frame();

        foreach (var damage in new[] { -100f, 250f, -100f, 1000f })
        {
            combat.TakeDamage(damage);
            Host.Frame();
            Say($"sphere takes {damage}: label \"{label.text}\"");
        }

        // At (55, 0) Friend is 5 units from the range's centre, inside 10.5.
        Make.MoveTo(friend, 55, 0);
        Host.Run(1);
        Say($"a teammate in range: {Host.Named("17mm(Clone)").Length} shots");
        // (58, 1) lies √65 ≈ 8.06 units from (50, 0), also in range.
        Make.MoveTo(enemy, 58, 1);
        Host.Run(1);
        Say($"an enemy in range: muzzle faces {muzzle.forward}, {Host.Named("17mm(Clone)").Length} shots");
        GameObject.Destroy(enemy.gameObject);
        Host.Run(2);
        Say($"the enemy is destroyed: {Host.Named("17mm(Clone)").Length} shots");
    }

    static void Runes()
    {
        // The room is created on this client, so IsMasterClient is already true when the scripts
        // start.
        PhotonNetwork.CreateRoom("Runes", new RoomOptions());
        var main = Make.RuneWheel(true);
        var wheel = main.gameObject;
        var runes = main.powerunes;
        var front = Make.Avatar("Front", -50, 0, 0);
        var back = Make.Avatar("Back", -60, 0, 1);
        // A small collider tagged bullets, parked far off at x -100 between hits.
        var bullet = Make.Thing("Bullet", -100, 0, 0.1f, "bullets");
        string Colours() => string.Join(" ", runes.Select(r => r.GetComponent<MeshRenderer>().material.color));
        Host.Run(0.5f);
        Say($"master client {PhotonNetwork.IsMasterClient}, runes: {Colours()}, spin mode {wheel.GetComponent<spinbit>().spinmode}");
        for (int hit = 1; hit <= 5; hit++)
        {
            // First throws if no rune is green at this point.
            var lit = runes.First(r => r.GetComponent<MeshRenderer>().material.color == Color.green);
            // Rune i sits at x = 3i with radius 0.5, so the bullet, with radius 0.1, touches only
            // the rune at its own x; moving it back to -100 ends the contact, so the next hit is a
            // fresh Enter.
            Make.MoveTo(bullet.transform, lit.transform.position.x, 0);
            Make.MoveTo(bullet.transform, -100, 0);
            Say($"hit {lit.name}: {Colours()}");
        }
        Say($"double damage: Front {front.doubledamage}, Back {back.doubledamage}");
        Host.Run(0.3f);
        Say($"runes flash: {Colours()}");
        Host.Run(61);
        Say($"60 s later: double damage Front {front.doubledamage}; runes {Colours()}; spin mode {wheel.GetComponent<spinbit>().spinmode}, timer {front.timeronTop.text}");
        Host.Run(180);
        Say($"timer {front.timeronTop.text}: spin mode {wheel.GetComponent<spinbit>().spinmode}, wheel faces {wheel.transform.forward}");
    }

    static void Targets()
    {
        var target = Make.TargetPractice();
        var (game, star) = (target.lul, target.lul.Star);
        var bullet = Make.Thing("Bullet", 1000, 0, 0.1f, "bullets");
        Host.Frame();
        game.StartGame();
        Say($"StartGame: star shown {star.activeSelf}");
        // Eight shots, one second apart; shots 4 and 8 are put at x -1000, so six of the eight
        // reach the target.
        for (int shot = 1; shot <= 8; shot++)
        {
            // The player's gun counts each shot; every fourth one misses.
            game.totalbullets++;
            bullet.transform.position = shot % 4 == 0 ? new Vector3(-1000, 0, 0) : target.transform.position;
            Host.Frame();
            // Moving the bullet away ends its contact, so the next shot enters the target afresh.
            Make.MoveTo(bullet.transform, 1000, 0);
            Host.Run(1);
        }
        Say("during the game: " + game.Timer.text.Replace("\n", " |"));
        Host.Run(8);
        Say("after 15 s: " + game.Timer.text.Replace("\n", " |") + $"; star shown {star.activeSelf}");
    }
}
