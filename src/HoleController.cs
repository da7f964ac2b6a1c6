/*
 * Detects balls entering the hole trigger and reports each one once, keyed by its instance ID, so
 * that any later trigger entry by the same ball is ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class HoleController : MonoBehaviour 
{
    List<int> ballsInHole;

	void Start () 
    {
        ballsInHole = new List<int>();
	}

    void OnTriggerEnter(Collider hit)
    {
        BallBehaviour ball = hit.GetComponent<BallBehaviour>();

        if (ball == null)
            return;

        int ballId = ball.gameObject.GetInstanceID();

        if (ball != null && !ballsInHole.Contains(ballId))
        {
            // The ID is recorded before the callbacks, so a re-entry during them is skipped.
            ballsInHole.Add(ballId);
            ball.BallFellInHole();
            MatchManager.Instance.BallFellInHole(BallsManager.GetOwnerId(ball));
        }         
    }
}
