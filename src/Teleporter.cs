/*
 * Moves any collider tagged "ball" that enters this trigger to the exit transform's position and
 * rotation.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour
{
    public Transform Teleporter_Out;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ball")
        {
            other.transform.position = Teleporter_Out.position;
			other.transform.rotation = Teleporter_Out.rotation;
        }
    }
}
