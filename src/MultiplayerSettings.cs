using UnityEngine;

//Settings the lobby reads when it creates a room
public class MultiplayerSettings : MonoBehaviour
{
    public static MultiplayerSettings multiplayerSetting;

    public int maxPlayers;

    private void Awake()
    {
        multiplayerSetting = this;
        // Kept when the game moves to a new scene
        DontDestroyOnLoad(gameObject);
    }
}
