using System.Collections.Generic;
using UnityEngine;

//is on sentry, nothing updated from spinbit refactor
public class sentry_detection : MonoBehaviour
{
    /// <summary>
    /// Enemy avatars inside the sentry's trigger, in the order they entered.
    /// </summary>
    public List<GameObject> Players = new List<GameObject>();

    [SerializeField]
    GameObject Sentry;

    int Team;
    // Start is called before the first frame update
    void Start()
    {
        Team = Sentry.GetComponent<betterrailscript>().Team;
    }
    void Update()
    {
        if (Players.Count > 0)
        {

            int closestPlayer = 0;
            if (Players.Count > 1)
            {
                // The first player's distance is used as the starting closest value, with index 0
                // already assumed, and any strictly nearer one replaces it.
                float Closest = 0;

                foreach (GameObject player in Players)
                {
                    // A destroyed player is taken as the one to handle, so it is dropped below.
                    if (player == null)
                    {
                        closestPlayer = Players.IndexOf(player);
                        break;
                    }

                    // Distance is never negative, so the Abs has no effect.
                    float Dis = Mathf.Abs(Vector3.Distance(player.transform.position, Sentry.transform.position));

                    if (Closest == 0)
                    {
                        Closest = Dis;
                    }
                    else if (Dis < Closest)
                    {
                        Closest = Dis;
                        closestPlayer = Players.IndexOf(player);
                    }
                }
            }
            // A destroyed player makes the UnityEngine.Object comparison come out equal to null.
            // That entry is dropped here and the sentry pauses for the frame.
            if (Players[closestPlayer] != null)
            {
                Sentry.GetComponent<betterrailscript>().bulletorg.LookAt(Players[closestPlayer].transform);
                Sentry.GetComponent<betterrailscript>().Shoot(true);
            }
            else
            {
                Players.Remove(Players[closestPlayer]);
                Sentry.GetComponent<betterrailscript>().Shoot(false);

                //Will remove the dead players upon death
            }



            Debug.Log(Players.Count.ToString());
        }
        else
        {
            Sentry.GetComponent<betterrailscript>().Shoot(false);
        }
    }
  


    //Is triggered to the correct team, aka the enemies. 
    private void OnTriggerEnter(Collider other)
    {
        // Only avatars from the other team are tracked, matched against the team on
        // betterrailscript read at Start.
        if (other.tag == "Avatar" && other.gameObject.GetComponent<AvatarCom>().Team != Team)
        {
            Players.Add(other.gameObject);

        }

    }
    //Stops targeting the enemy.
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Avatar" && other.gameObject.GetComponent<AvatarCom>().Team != Team)
        {
            Players.Remove(other.gameObject);
        }

    }
}
