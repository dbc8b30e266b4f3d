using System.Reflection;
using Photon.Pun;
using UnityEngine;

// The editor's part: builds a map's GameObjects and sets each script's fields as the inspector holds
// them, [SerializeField] private ones too.
public static class Make
{
    public static GameObject Thing(string name, float x, float z, float radius = 0, string tag = "Untagged")
    {
        var thing = new GameObject(name) { tag = tag };
        thing.transform.position = new Vector3(x, 0, z);
        if (radius > 0)
        {
            thing.AddComponent<Collider>().radius = radius;
        }
        return thing;
    }

    public static T Add<T>(GameObject thing, params (string field, object value)[] fields) where T : Component, new()
    {
        var component = thing.AddComponent<T>();
        foreach (var (field, value) in fields)
        {
            typeof(T).GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);
        }
        return component;
    }

    public static UnityEngine.UI.Text Text() => new GameObject("Text").AddComponent<UnityEngine.UI.Text>();

    // The saved role and the Playerinfo that loads it.
    public static Playerinfo Player(int role)
    {
        PlayerPrefs.SetInt("MyChar", role);
        return Add<Playerinfo>(Thing("Playerinfo", 0, 0));
    }

    // An avatar as the game spawns it: its collider, view, setup and HUD.
    public static AvatarCom Avatar(string name, float x, float z, int team)
    {
        var avatar = Thing(name, x, z, 0.5f, "Avatar");
        avatar.AddComponent<PhotonView>();
        Add<AvatarSetup>(avatar, ("maxHP", 500));
        return Add<AvatarCom>(avatar, ("Gametext", Text()), ("runicTimer", Text()), ("timeronTop", Text()), ("cooldownPerSecond", 1f), ("Team", team));
    }

    // The rune wheel: five runes, each with its arm, on a wheel that turns.
    public static powerunemain RuneWheel(bool fronback)
    {
        var wheel = Thing("Rune wheel", 0, 0);
        wheel.AddComponent<PhotonView>();
        Add<spinbit>(wheel, ("degreesPerSecond", 30f));
        var runes = new GameObject[5];
        for (int i = 0; i < runes.Length; i++)
        {
            var arm = Thing("Arm " + i, i * 3, 5);
            arm.AddComponent<MeshRenderer>();
            Add<ArmColourScript>(arm);
            runes[i] = Thing("Rune " + i, i * 3, 0, 0.5f);
            runes[i].transform.parent = wheel.transform;
            runes[i].AddComponent<MeshRenderer>();
            runes[i].AddComponent<PhotonView>();
            Add<powerune>(runes[i], ("myArm", arm), ("ID", i));
        }
        return Add<powerunemain>(wheel, ("powerunes", runes), ("fronback", fronback));
    }

    // A rail sphere with its health label above it.
    public static (railspherecombat combat, TextMesh label) RailSphere()
    {
        var sphere = Thing("Rail sphere", 0, 0);
        sphere.AddComponent<PhotonView>();
        var label = Thing("Label", 0, 2);
        label.transform.parent = sphere.transform;
        Add<railspheretextbar>(label);
        return (Add<railspherecombat>(sphere), label.AddComponent<TextMesh>());
    }

    // A sentry of a team at (x, 0), its gun firing every half second at what enters 10 units round it.
    public static (sentry_detection detection, betterrailscript gun) Sentry(float x, int team)
    {
        var gun = Thing("Sentry", x, 0);
        var muzzle = Thing("Muzzle", x, 1);
        var rail = Add<betterrailscript>(gun, ("Team", team), ("bulletorg", muzzle.transform), ("fireInterval", 0.5f));
        return (Add<sentry_detection>(Thing("Sentry range", x, 0, 10), ("Sentry", gun)), rail);
    }

    // The Hitwitheverything minigame: its timer, start star and a target within 100 units.
    public static targetpractice TargetPractice()
    {
        var game = Add<lmao>(Thing("Hitwitheverything", 0, 0), ("Star", Thing("Star", 0, 0)), ("Timer", Text()));
        return Add<targetpractice>(Thing("Target", 0, 0, 0.5f), ("ragne", 100), ("lul", game));
    }

    // The player presses a key during the next frame.
    public static void Press(KeyCode key)
    {
        Host.Press(key);
        Host.Frame();
    }

    public static void MoveTo(Component thing, float x, float z)
    {
        thing.transform.position = new Vector3(x, 0, z);
        Host.Frame();
    }
}
