using System.Collections;
using UnityEngine;
using Photon;
using Photon.Pun;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class bulletinfo : MonoBehaviour
{
    /// <summary>
    /// AD is the damage this bullet deals. RS is the sphere it is linked with; neither is read
    /// here.
    /// </summary>
    public int AD;
    public railspherecombat RS;
    // Start is called before the first frame update
    void Start()
    {
        
    }

}
