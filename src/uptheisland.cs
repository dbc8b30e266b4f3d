using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Defunct script, mostly just used as a template. Otherwise was used as the elevators on gold mine map
public class uptheisland : MonoBehaviour
{
    public Transform tops;
    private void OnTriggerStay(Collider other)
    {
        if (other.GetComponent<AvatarSetup>() == null)
        {
            return;
        }

        other.GetComponent<AvatarCom>().closenough(true);

        // Only role 4 can use the lift, by pressing U.
        if (other.GetComponent<AvatarSetup>().returnchra() == 4 )
        {
            if (Input.GetKeyDown(KeyCode.U))
            {
                Debug.Log("You can you up nibba");
                StartCoroutine("TakeSevenSeconds", other);

            }
        }
    }

    //needs to be stopped to avoid problems due to the fact that no matter what it will always run the code.
    private void OnTriggerExit(Collider other)
    {

        if (other.GetComponent<AvatarCom>() != null)
        {
            other.GetComponent<AvatarCom>().closenough(false);
            other.GetComponent<AvatarCom>().Gametext.text = "";

            // Stopping the named coroutine ends every pending lift on this object, so one player
            // leaving cancels the others too.
            StopCoroutine("TakeSevenSeconds");
        }
    }

    IEnumerator TakeSevenSeconds(Collider other)
    {
        other.GetComponent<AvatarCom>().Gametext.text = "Just imagine it's going up. \n Give it 7 seconds.";


        // Seven seconds after the press, the player is moved to tops. Leaving the trigger before
        // that cancels the move.
        yield return new WaitForSeconds(7);
        other.GetComponent<AvatarCom>().Gametext.text = "";
        other.transform.position = tops.position;
        StopCoroutine("TakeSevenSeconds");
    }

}
