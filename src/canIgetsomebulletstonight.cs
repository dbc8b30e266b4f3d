using System.Collections;
using UnityEngine;
using Photon.Pun;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class canIgetsomebulletstonight : MonoBehaviour
{

    PhotonView PV;


    GameObject TransferCube;

    bool NearPlayer;

    int Regentimer;

    // Start is called before the first frame update
    void Start()
    {
        PV = GetComponent<PhotonView>();
        // Only the owning client keeps this component, so input and regen ticks run once per
        // avatar.
        if(!PV.IsMine)
        {
            Destroy(this);
        }

        InvokeRepeating("WarmogsProc", 0f, 1f);
    }

    void FixedUpdate()
    {
        if(Input.GetKeyDown(KeyCode.U)&&NearPlayer)
        {
            // The spawned cube exists on every client and is removed from all of them 0.3 s later.
            // Because the check sits in FixedUpdate, presses that land between physics steps can be
            // missed.
            TransferCube = PhotonNetwork.Instantiate("Cube", transform.position, transform.rotation, 0);

            StartCoroutine(DestroyCube(TransferCube));
        }

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Avatar")
        {

            GetComponentInParent<AvatarCom>().Gametext.text = "Pres U to give bullets";
            NearPlayer = true;

        }
        else if (other.gameObject.name == "17mm(Clone)")
        {
            // A hit from a 17mm bullet resets the out-of-combat timer that gates regen.
            Regentimer = 0;

        }
    }

    private void OnTriggerStay(Collider other)
    {

    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Avatar")
        {
            GetComponentInParent<AvatarCom>().Gametext.text = "";
            NearPlayer = false;
        }
    }

    IEnumerator DestroyCube(GameObject cube)
    {
        yield return new WaitForSeconds(0.3f);
        PhotonNetwork.Destroy(cube);
    }

    /// <summary>
    /// Ticks once per second. After 30 ticks with no 17mm hit, it adds 10 health on every tick
    /// until the next hit resets the counter.
    /// </summary>
    public void WarmogsProc()
    {
        Regentimer++;

        if (Regentimer >= 30)
        {
            GetComponentInParent<AvatarCom>().currentHealth += 10;

            GetComponentInParent<AvatarCom>().currentHealth = Mathf.Clamp((float)GetComponentInParent<AvatarCom>().currentHealth, 0, 500);

        }



    }
}
