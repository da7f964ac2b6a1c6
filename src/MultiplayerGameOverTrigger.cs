/*
 * Reports any ball entering this trigger to the match manager as fallen out, by its owner ID.
 */
using UnityEngine;

public class MultiplayerGameOverTrigger : MonoBehaviour 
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
