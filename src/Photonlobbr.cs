/*
 * Connects to Photon as the scene starts and runs a matchmaking panel. The start button shows once
 * the master server is reached, and a click tries a random room. If no room can be joined, a new
 * room is created, retrying until creation succeeds. Cancel swaps the buttons back and leaves the
 * room.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;




public class Photonlobbr : MonoBehaviourPunCallbacks
{
    public static Photonlobbr lobby;

    public GameObject optionalstartbutton;
    public GameObject optionalcancelbutton;

    private void Awake()
    {
        
        // lobby points at whichever instance ran Awake last.
        lobby = this;
        optionalstartbutton.SetActive(false);
    }
    private void Start()
    {
        PhotonNetwork.ConnectUsingSettings();
    }
    public override void OnConnectedToMaster()
    {
        Debug.Log("Connected");
        
        optionalstartbutton.SetActive(true);
        // Lets the master client's scene loads carry the other clients into the same scene.
        PhotonNetwork.AutomaticallySyncScene = true;
        
       


    }

    public void OnStatrclick()
    {

        Debug.Log("Looking for match...");
        optionalstartbutton.SetActive(false);
        optionalcancelbutton.SetActive(true);
        PhotonNetwork.JoinRandomRoom();

    }

    public void OnCancel()
    {
        Debug.Log("Cancelled looking for match.");
        optionalcancelbutton.SetActive(false);
        optionalstartbutton.SetActive(true);
        PhotonNetwork.LeaveRoom(true);

    }
    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        Debug.Log("Failed to join");
        CreateRoom();
    }

    void CreateRoom()
    {
        // Integer Random.Range excludes 10000, so names run from "Room0" to "Room9999". A failed
        // create goes to OnCreateRoomFailed, which draws a new name.
        int Randomroomname = Random.Range(0, 10000);

        RoomOptions roomOptions = new RoomOptions()
        {
            IsVisible = true,
            IsOpen = true,
            MaxPlayers = (byte)MultiplayerSettings.multiplayerSetting.maxPlayers
        };
        PhotonNetwork.CreateRoom("Room" + Randomroomname, roomOptions);
    }

    public override void OnCreateRoomFailed(short returnCode, string message)
    {
        Debug.Log("Can't create room");
        CreateRoom();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
