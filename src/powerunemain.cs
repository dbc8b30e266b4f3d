/*
 * Runs the rune game. Every 2 seconds the master client turns the lit rune white and lights
 * another unhit one, and each hit reaches every client's numhit through the Updas RPC. At five
 * hits, picking stops, and one team's avatars (Team 0 if fronback is set, else Team 1) get
 * doubledamage for 60 s. Lightitup then starts every rune's flash on all clients. Separately,
 * spinbit's spin mode follows the timer text on the first avatar found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class powerunemain : MonoBehaviour
{
    public GameObject[] powerunes = new GameObject[5];

    [SerializeField]
    int numhit;
    [SerializeField]
    bool fronback;

    /// <summary>
    /// Refilled with every Avatar-tagged object at reward time and kept, so that DoubleADTimer
    /// clears the buff on those same objects.
    /// </summary>
    public GameObject[] doubleTeam = new GameObject[5];

    PhotonView PV;

    int selectedrune;

    GameObject SyncTimer;


    // Start is called before the first frame update
    void Start()
    {
        numhit = 0;
        // Every client sends the RPCs in this class, so PV is assigned on all of them.
        PV = GetComponent<PhotonView>();
        if (PhotonNetwork.IsMasterClient)
        {
            // Integer Random.Range excludes the top, so the first rune is one of indices 0 to 3.
            selectedrune = Random.Range(0, 4);
            InvokeRepeating("Pickone", 0f, 2f);
        }

        // Until SpinbitCheck finds an avatar, spin mode is 2.
        if(SyncTimer == null)
        {
            GetComponent<spinbit>().spinmode = 2;
        }
        else
        {
            GetComponent<spinbit>().spinmode = 1;
            print("Found a player");
        }

        InvokeRepeating("SpinbitCheck", 0, 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.N))
        {
            // Pressing N sets the count straight to five and triggers the reward.
            numhit = 5;
        }

        if(numhit >= 5)
        {
            CancelInvoke("Pickone");
            Debug.Log("Nice");
            doubleTeam = GameObject.FindGameObjectsWithTag("Avatar");
            Debug.Log(doubleTeam.Length);
            for(int i = 0; i < doubleTeam.Length; i++)
            {
                if (doubleTeam[i].GetComponent<AvatarCom>() != null)
                {
                    Debug.Log("This be a player ni-");
                    if (fronback && doubleTeam[i].GetComponent<AvatarCom>().Team == 0)
                    {
                        
                            doubleTeam[i].GetComponent<AvatarCom>().doubledamage = true;
                        Debug.Log("Are we even getting to ehre");
                        Debug.Log(doubleTeam[i].GetComponent<AvatarCom>().Team);
                    }
                    else if(!fronback && doubleTeam[i].GetComponent<AvatarCom>().Team == 1)
                    {
                       
                            doubleTeam[i].GetComponent<AvatarCom>().doubledamage = true;
                        Debug.Log(doubleTeam[i].GetComponent<AvatarCom>().Team);
                    }
                }
            }
            PV.RPC("Lightitup", RpcTarget.All);
            numhit = 0;
        }
    }

    public void UpdateScore()
    {
        PV.RPC("Updas", RpcTarget.All);
    }
    [PunRPC]
    public void Updas()
    {
        numhit++;
    }
    public int howmanyhit()
    {
        return numhit;
    }
    [PunRPC]
    public void Lightitup()
    {
        foreach(GameObject G in powerunes)
        {
            G.GetComponent<powerune>().StartCoroutine("blingbling");
        }
        StartCoroutine("DoubleADTimer");
    }

    [PunRPC]
    public void Spinmode(int spinmode)
    {
        GetComponent<spinbit>().spinmode = spinmode;
    }
    IEnumerator DoubleADTimer()
    {
        yield return new WaitForSeconds(60);
        for (int i = 0;i < doubleTeam.Length;i++)
        {
            // Avatars destroyed since, and tagged objects without AvatarCom, are skipped.
            if (doubleTeam[i] != null && doubleTeam[i].GetComponent<AvatarCom>() != null)
            {
                doubleTeam[i].GetComponent<AvatarCom>().doubledamage = false;
            }
        }
        Debug.Log("Ad revereted");
        StopCoroutine("DoubleADTimer");
    }

    public void SpinbitCheck()
    {
        if(SyncTimer == null)
        {
            SyncTimer = GameObject.FindWithTag("Avatar");
        }
        else
        {
            // int.Parse throws unless the text is an integer. At 420 and 240 spin mode becomes 1,
            // at 360 it becomes 2, and at 180 it becomes 3; other values leave it unchanged.
            switch (int.Parse(SyncTimer.GetComponent<AvatarCom>().timeronTop.text))
            {
                case 420:
                    PV.RPC("Spinmode", RpcTarget.All, 1);
                    break;
                case 360:
                    PV.RPC("Spinmode", RpcTarget.All, 2);
                    break;
                case 180:
                    PV.RPC("Spinmode", RpcTarget.All, 3);
                    break;
                case 240:
                    PV.RPC("Spinmode", RpcTarget.All, 1);
                    break;

            }
        }
    }
    public void Pickone()
    {
        

        // The current rune turns white only if it was not hit, so a hit rune stays red.
        if (!powerunes[selectedrune].GetComponent<powerune>().Returnhit())
        {
            powerunes[selectedrune].GetComponent<powerune>().Pickone(0);
        }
            // Draws from indices 0 to 4 until an unhit rune turns up, and the same rune can be
            // drawn again. Because the white RPC goes out first, a redrawn rune ends up green
            // again.
            do
            {
                selectedrune = Random.Range(0, 5);
            } while (powerunes[selectedrune].GetComponent<powerune>().Returnhit());
        powerunes[selectedrune].GetComponent<powerune>().Pickone(1);



    }

    
}
