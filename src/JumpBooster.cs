/*
 * Pushes any collider tagged ball upward by JumpSpeed when it enters this trigger.
 */
using UnityEngine;

public class JumpBooster : MonoBehaviour
{
    public float JumpSpeed = 700f;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ball")
        {
            other.GetComponent<Rigidbody>().AddForce(Vector3.up * JumpSpeed);
        }
    }
}
