using UnityEngine;

//used in hitwitheverything for the minigame
public class targetpractice : MonoBehaviour
{
    public Vector3 Spawn;
    public int ragne;

    public GameObject Targets;

    public lmao lul;
    // Start is called before the first frame update
    void Start()
    {
        
        // The integer overload is used, so positions are whole numbers from -ragne to ragne-1 and
        // y is from -2 to 1.
        Spawn = new Vector3(Random.Range(-ragne, ragne), Random.Range(-2, 2), Random.Range(-ragne, ragne));
        transform.position = Spawn;

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Any trigger contact counts as a hit, but only while the timer is running. The target
        // then jumps to a new random spot.
        if (lul.timing)
        {
            Spawn = new Vector3(Random.Range(-ragne, ragne), Random.Range(-2, 2), Random.Range(-ragne, ragne));
            transform.position = Spawn;
            lul.boxhit++;
        }
    }
}
