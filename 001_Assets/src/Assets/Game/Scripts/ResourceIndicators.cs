using UnityEngine;

public class ResourceIndicators : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
	
	}
}
