/*
 * One of the target runes run by powerunemain. The master's picker turns a rune green through
 * Pickone. A bullet hitting it while it is green marks it hit, turns it red on every client and
 * adds to the parent's shared count, and while fewer than five are hit another rune is picked.
 * When the reward starts, blingbling flashes the rune, holds it green for a minute, then resets it
 * for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
public class powerune : MonoBehaviour
{
    MeshRenderer MS;
    /// <summary>
    /// Set when hit and cleared only at the end of blingbling. powerunemain skips runes where this
    /// is true when it picks.
    /// </summary>
    bool ifImhit;
    public PhotonView PV;
    public powerunemain PM;
    Material mymat;
    public GameObject myArm;

    [SerializeField]
    int ID;

    // Start is called before the first frame update
    void Start()
    {
        MS = GetComponent<MeshRenderer>();
        PV = GetComponent<PhotonView>();
        PM = GetComponentInParent<powerunemain>();
        mymat = GetComponent<Renderer>().material;

    }

    void OnTriggerEnter(Collider other)
    {
        // Only the green rune counts, and it counts once until blingbling resets it.
        if (other.tag == "bullets" && ifImhit == false && MS.material.color == Color.green)
        {
            // Buffered, so players who join later also see the rune red.
            PV.RPC("Turnred", RpcTarget.AllBuffered);
            PM.UpdateScore();
            ifImhit = true;
            if (GetComponentInParent<powerunemain>().howmanyhit() < 5)
            {
                GetComponentInParent<powerunemain>().Pickone();

            }
        }
    }
    [PunRPC]
    void TurnbacktoWhite()
    {

        // Only the main colour changes here; the emission colour keeps its last red or green.
        MS.material.color = Color.white;
        if (myArm.GetComponent<ArmColourScript>() != null)
        {
            myArm.GetComponent<ArmColourScript>().ChangeColour(Color.white);
        }
    }
    [PunRPC]
    public void Turnred()
    {
        MS.material.color = Color.red;
        mymat.SetColor("_EmissionColor", Color.red);

    }
    [PunRPC]
    public void Rune_Turned_On()
    {
        MS.material.color = Color.green;
        mymat.SetColor("_EmissionColor", Color.green);
        if (myArm.GetComponent<ArmColourScript>() != null)
        {
            myArm.GetComponent<ArmColourScript>().ChangeColour(Color.red);
        }


    }
    public void Pickone(int state)
    {
        if (state == 1)
        {
            PV.RPC("Rune_Turned_On", RpcTarget.All);
        }
        else
        {
            PV.RPC("TurnbacktoWhite", RpcTarget.All);
        }

    }

    public bool Returnhit()
    {
        return ifImhit;
    }

    /// <summary>
    /// Seven red/white flashes 0.2 s apart (2.8 s in all), then green for 60 s, then white. After
    /// that the rune can be picked again.
    /// </summary>
    IEnumerator blingbling()
    {
        PV.RPC("Turnred", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        yield return new WaitForSeconds(0.2f);
        PV.RPC("Rune_Turned_On", RpcTarget.All);
        yield return new WaitForSeconds(60);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);

        ifImhit = false;
        StopCoroutine("blingbling");
    }
}
