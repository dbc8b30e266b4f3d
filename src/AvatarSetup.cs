using UnityEngine;

//Beside AvatarCom on every avatar
public class AvatarSetup : MonoBehaviour
{
    public int maxHP;

    //The role this player saved, as Playerinfo holds it
    public int returnchra()
    {
        return Playerinfo.PI.role;
    }
}
