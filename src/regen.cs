using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

//used in gold mine map for regen zone
public class regen : MonoBehaviour
{
    bool filled;

    /// <summary>
    /// Holds one heal coroutine per collider, so it can be stopped when that collider leaves.
    /// </summary>
    Dictionary<Collider, Coroutine> healRoutines = new Dictionary<Collider, Coroutine>();

    //Proccs a wait coroutine
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Avatar")
        {
            Debug.Log(other.tag);
            // A second entry by the same collider overwrites its entry without stopping the old
            // coroutine.
            healRoutines[other] = StartCoroutine(Healwait(other));
            // filled is shared by every player in the zone. Once any qualifying player refills, it
            // stays true until the next avatar enters.
            filled = false;
        }
    }

    //Kills coroutine
    private void OnTriggerExit(Collider other)
    {
        Coroutine routine;
        if (healRoutines.TryGetValue(other, out routine))
        {
            if (routine != null)
            {
                StopCoroutine(routine);
            }
            healRoutines.Remove(other);
        }
        if (other.GetComponent<AvatarCom>() != null)
        {
            other.GetComponent<AvatarCom>().closetoregen(false);
        }
    }

    //Input for reloading
    private void OnTriggerStay(Collider other)
    {
        // The check is on AvatarSetup, but AvatarCom is then used without a check.
        if(other.GetComponent<AvatarSetup>() == null)
        {
            return;
        }
        other.GetComponent<AvatarCom>().closetoregen(true);
        // Only roles 1 and 5 can refill their own avatar here, by pressing O.
        if(other.GetComponent<AvatarSetup>().returnchra() == 1 || other.GetComponent<AvatarSetup>().returnchra() == 5)
        {
            if (Input.GetKeyDown(KeyCode.O) && other.GetComponent<PhotonView>().IsMine)
            {
                if (filled == false)
                {
                    StartCoroutine(StockWait(other));
                    filled = true;
                }
            }
        }
        

    }

    //Heals upon entry
    IEnumerator Healwait(Collider other)
    {
        // Adds 5% of maxHP every 0.5 s until health reaches max. For example, maxHP 200 heals 10
        // per tick, which is full from 100 in 5 s. The last tick stops at max.
        while (other.GetComponent<AvatarCom>().currentHealth < other.GetComponent<AvatarSetup>().maxHP)
        {
            double healAmount = other.GetComponent<AvatarSetup>().maxHP * 0.05f;
            other.GetComponent<AvatarCom>().currentHealth += healAmount;
            other.GetComponent<AvatarCom>().currentHealth = Mathf.Clamp((float)other.GetComponent<AvatarCom>().currentHealth, 0, other.GetComponent<AvatarSetup>().maxHP);

            yield return new WaitForSeconds(.5f);
        }


    }

    //Reloads 5 seconds after
    IEnumerator StockWait(Collider other)
    {
        yield return new WaitForSeconds(5);
        other.GetComponent<AvatarCom>().stockAmmo(500);
        Debug.Log("Done");
    }
}
