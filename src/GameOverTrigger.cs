/*
 * When the local ball enters this trigger, singleplayer stops it and moves it back to its last
 * safe point; otherwise MatchManager is told that its owner's ball fell out.
 */
using UnityEngine;

public class GameOverTrigger : MonoBehaviour
{
	void OnTriggerEnter(Collider ball) 
	{
		BallBehaviour ballBehaviour = ball.GetComponent<BallBehaviour>();
		
		if (ball.gameObject.tag == "ball") // must only work with the local ball
		{
			if (MatchInfo.ItIsSingleplayer)
			{
				AudioController.Play("OutOfBounds");
				ballBehaviour.cachedRigidbody.velocity = Vector3.zero;
				ballBehaviour.RepositionToLastSafePoint();
				ballBehaviour.StopBall();
			}
			else
			{
				MatchManager.Instance.BallFellOut(BallsManager.GetOwnerId(ballBehaviour));
			}
		}
	}
}
