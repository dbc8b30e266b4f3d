using UnityEngine;

//Artillery players; cooldownreductionarea marks them while they stand in its zone.
public class ArtilleryMode : MonoBehaviour
{
    public bool inZone;
}
