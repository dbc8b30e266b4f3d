using UnityEngine;

// Store/change the character's role (for now)
public class Playerinfo : MonoBehaviour
{
    // Creates a static reference as we can reference it anywhere in the game
    public static Playerinfo PI;

    /// <summary>
    /// The role index is also used to pick from allroles. It is loaded from PlayerPrefs key
    /// "MyChar" in Start.
    /// </summary>
    public int role;

    //Allow us to apply the roles to our character
    public GameObject[] allroles;

    void OnEnable()
    {
        //check if PI is null:
        if(PI == null)
        {
            PI = this;
        }
        //Check if there is already a PI:
        else if(PI != this)
        {
            // The newest instance replaces the older one, so any value the old object held is lost
            // unless it was saved to PlayerPrefs.
            Destroy(PI.gameObject);
            PI = this;
        }

        // When the player is entering a new scene
        DontDestroyOnLoad(gameObject);

    }

    private void Start()
    {
        if (PlayerPrefs.HasKey("MyChar"))
        {
            role = PlayerPrefs.GetInt("MyChar");
        }
        else
        {
            // When no role has been saved, role 0 is written back so later reads always find the
            // key.
            role = 0;
            PlayerPrefs.SetInt("MyChar", role);

        }
    }
}
