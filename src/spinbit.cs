using UnityEngine;

//On the rune wheel. powerunemain sets the spin mode.
public class spinbit : MonoBehaviour
{
    public int spinmode;
    public float degreesPerSecond;

    // Update is called once per frame
    void Update()
    {
        // Mode 0 stands still; each mode up turns faster.
        transform.Rotate(Vector3.up, spinmode * degreesPerSecond * Time.deltaTime);
    }
}
