using UnityEngine;
using Photon.Pun;

//The sentry's gun. sentry_detection aims bulletorg and tells it when to shoot.
public class betterrailscript : MonoBehaviour
{
    public int Team;
    public Transform bulletorg;
    public float fireInterval;

    float nextShot;

    // Fires a 17mm bullet from bulletorg at most once per fireInterval; false holds fire.
    public void Shoot(bool firing)
    {
        if (firing && Time.time >= nextShot)
        {
            PhotonNetwork.Instantiate("17mm", bulletorg.position, bulletorg.rotation, 0);
            nextShot = Time.time + fireInterval;
        }
    }
}
