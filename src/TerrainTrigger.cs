/*
 * Reports any ball entering this terrain trigger to the match manager as fallen out, by its owner
 * ID.
 */
using UnityEngine;

public class TerrainTrigger : MonoBehaviour 
{

    void OnTriggerEnter(Collider hit)
    {
        BallBehaviour ball = hit.GetComponent<BallBehaviour>();

        if (ball != null)
        {
            MatchManager.Instance.BallFellOut(BallsManager.GetOwnerId(ball));
        }
    }

}
