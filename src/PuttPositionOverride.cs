/*
 * Debug helper: releasing the U key zeroes the local ball's velocity and moves it to this object's
 * position.
 */
using UnityEngine;

public class PuttPositionOverride : MonoBehaviour {
	void Update () {

        CheckKeys();
	}

    void CheckKeys() {
        if (Input.GetKeyUp(KeyCode.U)) {
            UpdateBallPosition();
        }
    }

    public static void UpdateBallPosition() {
        BallBehaviour ball = BallsManager.MyBall;
        Rigidbody ballBody = ball.GetComponent<Rigidbody>();
        ballBody.velocity = Vector3.zero;
        // The static method uses the first such object found in the scene.
        PuttPositionOverride dataOverride = FindObjectOfType<PuttPositionOverride>();
        ball.transform.position = dataOverride.transform.position;
    }
}
