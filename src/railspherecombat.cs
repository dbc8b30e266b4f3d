using System.Collections;
using UnityEngine;
using Photon;
using Photon.Pun;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;


//Used in clash map for the spheres that must be defended. Would be better to split this between two scripts (Same with the Pillars)
public class railspherecombat : MonoBehaviour
{
    public PhotonView PV;
    public GameObject Sentry;


    //Obviously the health
    public float currentHealth;
    

    [SerializeField]
    TextMesh displayHealth;

    //Nothing important

    int cooldownLimit;
    int cooldownPerSecond;


// Start is called before the first frame update
void Start()
    {
        PV = GetComponent<PhotonView>();
        currentHealth = 600;
    }

    // Update is called once per frame
    void Update()
    {
        
        // Every frame, health is kept between 0 and 600.
        currentHealth = Mathf.Clamp(currentHealth, 0, 600);
        
    }

    //Take damage only in the control of the person that spawned it. Rpc's were causing issues with active ability. 
    public void TakeDamage(float AD)
    {
        // I think it was the recharge time when this got changed, either way you cant just change it. 
        if (AD < 0&&currentHealth >= 600)
        {
            return;
        }
        Debug.Log("This does triggers right");
        currentHealth -= AD;

        // Sends the absolute value rather than the delta, so every client ends up with the
        // sender's number.
        PV.RPC("NetworkDamage", RpcTarget.All, currentHealth);
    }

    //Update the damage globally. Still very un optimized. 
    [PunRPC]
    void NetworkDamage(float AD)
    {
        currentHealth = AD;
    }
}
