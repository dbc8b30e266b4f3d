/*
 * Runs a 15-second shooting round. StartGame sets an end time and clears the counters, and targets
 * and shots raise boxhit and totalbullets. Update shows the countdown, then the final score, and
 * brings back the start object.
 */
using UnityEngine;
using Photon.Pun;

//Used in Hitwitheverything scene for minigame.
public class lmao : MonoBehaviour
{
    public GameObject Star;
    public UnityEngine.UI.Text Timer;
    public float timeleft;
    public bool timing;
    public int boxhit;
    public float totalbullets;
    private float accuracy;
    // Start is called before the first frame update
    void Start()
    {
        boxhit = 0;
        totalbullets = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (timing && (timeleft - Time.time) > 0)
        {
            Timer.text = (timeleft - Time.time).ToString() + "\n Boxes hit: " + boxhit + "\n Bullets used:" + totalbullets;
        }
        else
        {
            timing = false;
            if (boxhit != 0 && totalbullets != 0)
            {
                // totalbullets is a float, so this divides without truncating: 12 hits over 20
                // bullets gives 0.6, shown as 60% with a score of 720.
                accuracy = boxhit / totalbullets;
                Timer.text = "0.0000" + "\n Boxes hit: " + boxhit + "\n Bullets used:" + totalbullets + "\n Accuracy: " + accuracy * 100 + "% \n Score: (Accuracy * boxes hit) = " + (accuracy * 100) * boxhit;
            }

            Star.SetActive(true);
        }




    }
    public void StartGame()
    {
        Debug.Log("lmap");
        Star.SetActive(false);
        // timeleft holds the end time, not the seconds remaining.
        timeleft = Time.time + 15;
        timing = true;
        boxhit = 0;
        totalbullets = 0;
    }
}
