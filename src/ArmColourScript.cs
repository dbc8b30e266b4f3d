using UnityEngine;

//The arm beside a rune, coloured by that rune.
public class ArmColourScript : MonoBehaviour
{
    public void ChangeColour(Color colour)
    {
        GetComponent<Renderer>().material.color = colour;
    }
}
