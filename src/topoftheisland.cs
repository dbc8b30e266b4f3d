using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//used in the gold mine map for supporter buffs
/* I dont know what I just didnt touch this once when refactoring spinbitsome more can be done in the future*/
public class topoftheisland : MonoBehaviour
{
    bool Started;
    
    int bulletsGiven;



    private void OnTriggerEnter(Collider other)
    {

        if (other.GetComponent<AvatarCom>() == null)
        {
            Debug.Log("Hello?");
            return;
        }

        // Only role 4 gets the prompt. The flag reset below is skipped for all other roles.
        if (other.GetComponent<AvatarCom>().myrole() == 4)
        {
            other.GetComponent<AvatarCom>().Gametext.text = "\n Press U to get large bullets.";
        }
        else
        {
            return;
        }
       
        
        Started = false;

    }

    private void OnTriggerStay(Collider other)
    {
        // Only role 4 avatars staying in the zone while U is pressed start a coroutine, with one
        // per stay call.
        if (Input.GetKeyDown(KeyCode.U)&&other.GetComponent<AvatarCom>() != null&&other.GetComponent<AvatarCom>().myrole() == 4)
        {

            StartCoroutine("GiveBullets", other);
            other.GetComponent<AvatarCom>().Gametext.text = "Leave the area to stop getting bullets";

            Started = true;

        }

        if (Started == false&&other.GetComponent<AvatarCom>() != null&&other.GetComponent<AvatarCom>().myrole() == 4)
        {
            other.GetComponent<AvatarCom>().Gametext.text = "\n Press U to get large bullets.";
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag != "bullets"&&other.GetComponent<AvatarCom>() != null)
        {
            other.GetComponent<AvatarCom>().runicTimer.text = "";
            other.GetComponent<AvatarCom>().Gametext.text = "";

            // This string stops every GiveBullets running on this object, not only the one for the
            // collider that left.
            StopCoroutine("GiveBullets");
            Started = false;
        }
    }

    IEnumerator GiveBullets(Collider other)
    {
        if (Started == false)
        {
           
            Started = false;

            // bulletsGiven is kept for the whole zone and reset as each grant starts, which then
            // gives three times 10 ammo, 3 s apart.
            bulletsGiven = 0;
            while (bulletsGiven < 30)
            {

                other.GetComponent<AvatarCom>().stockAmmo(10);

                bulletsGiven += 10;
                yield return new WaitForSeconds(3);
            }

        }
    }
}
