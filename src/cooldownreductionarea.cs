/*
 * Trigger zone that speeds cooldown recovery for avatars inside it and, depending on state, also
 * flags artillery mode or hands out ammo on entry. Entry and exit undo each other:
 * cooldownPerSecond is multiplied by 5 on enter and divided by 5 on leave, so 2 becomes 10 and
 * then 2 again.
 */
using UnityEngine;

//Used in The Gold Mine map for a zone that improves cooldown recovery. Applies to the artillery mode.
public class cooldownreductionarea : MonoBehaviour
{

    /// <summary>
    /// Chooses the extra effect on entry: 1 flags ArtilleryMode, 2 gives ammo nearby, and any other
    /// value adds nothing beyond the cooldown change.
    /// </summary>
    public int state;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Avatar")
        {
            other.GetComponent<AvatarCom>().cooldownPerSecond *= 5;

            if (other.GetComponent<AvatarCom>().runicTimer != null)
            {
                other.GetComponent<AvatarCom>().runicTimer.fontSize = 25;
                other.GetComponent<AvatarCom>().runicTimer.text = "Cooldown x5\n";
            }

            switch (state)
            {
                case 1:
                    if(other.GetComponent<ArtilleryMode>() != null)
                    {
                        other.GetComponent<ArtilleryMode>().inZone = true;
                    }
                    break;
                case 2:
                    if (other.GetComponent<AvatarCom>().runicTimer != null)
                    {
                        other.GetComponent<AvatarCom>().runicTimer.text = "";
                    }
                    // Every collider within 3 units of the zone's centre is checked, not only the
                    // one that entered. An avatar with role 4 gets giveAmmo(3), and any other
                    // avatar gets stockAmmo(3).
                    Collider[] nearby = Physics.OverlapSphere(transform.position, 3f);
                    foreach (Collider near in nearby)
                    {
                        if(near.GetComponent<AvatarCom>() != null && near.GetComponent<AvatarCom>().myrole() != 4)
                        {
                            near.GetComponent<AvatarCom>().stockAmmo(3);
                        }
                        else if (near.GetComponent<AvatarCom>() != null && near.GetComponent<AvatarCom>().myrole() == 4)
                        {

                            near.GetComponent<AvatarCom>().giveAmmo(3);

                        }
                    }
                    break;
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Avatar")
        {
            other.GetComponent<AvatarCom>().cooldownPerSecond /= 5;
            if (other.GetComponent<AvatarCom>().runicTimer != null)
            {
                other.GetComponent<AvatarCom>().runicTimer.text = "";
            }

            // inZone is cleared whatever the state, because exit does not check it.
            if (other.GetComponent<ArtilleryMode>() != null)
            {
                other.GetComponent<ArtilleryMode>().inZone = false;
            }

        }
    }




}
