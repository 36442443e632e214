/*
 * Holds the transforms where eyepiece and tail upgrades attach to a ballista model.
 */
using UnityEngine;

public class ShipYardBalistaPivots : MonoBehaviour
{
    public Transform EyepieceRoot;
       
    public Transform TailRoot; 

    public void Shot()
    {
    }
}
