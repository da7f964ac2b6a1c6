/*
 * Drives a computer opponent. Once enabled, it listens for turn changes and ball stops, and on
 * each of its turns it runs a chain of coroutines. AimAndHit starts SimulateAiming, which picks a
 * target, builds a slightly wrong shot vector from the profile's aim accuracy, and turns the
 * camera through a generated list of aim points before calling HitBall. HitBall_CR waits, works
 * out the power, decides between a chip and a putt, shoots, and starts a random camera drift that
 * lasts until the ball stops. The coroutine iterators are kept in fields so that a new turn or a
 * ball stop can halt the previous chain first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GolfBot : MonoBehaviour {

    public GolfBotData BotData;

    public bool BotEnabled = false;
    public float testSpeed = 0.6f;
	private AI_LevelData m_AIData;
    private Vector3 m_ShotVector;

    private float m_HitPower = 0.5f;
	/// <summary>
	/// Ball-to-cup distance in world units that maps to the top of the cup power curve. Farther
	/// cups go past 1, and the final clamp holds the power at 1.
	/// </summary>
	private float m_MaxPowerDistance = 80f;
    /// <summary>
    /// Chip shots left. EnableBot resets this to 1 and each chip shot spends it; after that
    /// SelectTarget stops picking chip targets unless ForceChipShot is set.
    /// </summary>
    private int m_ChipsAvailable = 1;
    /// <summary>
    /// Keeps the drift coroutine running; BallStopped, BallCanBeHitted and SimulateAiming clear it.
    /// </summary>
    private bool m_ShotIsMoving;
    /// <summary>
    /// Zone that was active when the bot last shot; HandleBallFellOut switches back to it.
    /// </summary>
    private AI_Zone m_LastSafeZone;

    /// <summary>
    /// Angle in degrees under which the camera counts as having reached an aim point.
    /// </summary>
    private const float AIMROTATIONTHRESHOLD = 1.1f;
	private const float MAXAIMSPEED = 1.0f;
    /// <summary>
    /// Ball position captured just before the bot's last shot; ResetToLastShotOrigin moves the
    /// local ball back here.
    /// </summary>
    private Vector3 m_LastShotOrigin;
    // The iterators the coroutines were started with, by which StopMyCoroutines stops them.
    private IEnumerator m_AimAndHit, m_SimulateAiming, m_RotationWhileShotMoving;

    void Awake() {
        // When the DisableBotMode pref is set the object is deactivated, so Start never runs and
        // the bot is never enabled.
        if (EPrefs.GetBool(MGConst.DisableBotMode)) {
            gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Only singleplayer or the TestMultiplayer pref starts the bot, after 1 s or 3 s. In
    /// singleplayer the first shot is started here directly, while in multiplayer it waits for
    /// onTurnChanged.
    /// </summary>
    IEnumerator Start() {
        bool shouldStartBot = false;
        float delay = 1f;

        if (MatchInfo.ItIsSingleplayer) {
            shouldStartBot = true; 
        }
        else if (EPrefs.GetBool(MGConst.TestMultiplayer)) {
            shouldStartBot = true;
            delay = 3f;
        }

        if (shouldStartBot) {
            yield return new WaitForSeconds(delay);
            EnableBot();
            if (MatchInfo.ItIsSingleplayer) {
                BallCanBeHitted();
            }
        }

        yield return null;
    }

    void OnEnable() {

    }

    void OnDisable() {
        DisableBot();
    }


    /// <summary>
    /// Finds the level's AI data once and caches it; if there is none, only an error is logged and
    /// m_AIData stays null.
    /// </summary>
    private void CheckAndInitAIData() {
        if (m_AIData == null) {
            m_AIData = FindObjectOfType<AI_LevelData>();
            if (m_AIData == null) {
                Debug.LogError("NO LEVEL AI DATA!!!!");
            }
        }

    }

    public void EnableBot() {
        // In multiplayer a second call is ignored while the bot is on. In singleplayer the bot is
        // always reset, which gives back its chip, assigns a fresh profile and stops its
        // coroutines.
        if (BotEnabled && MatchInfo.ItIsSingleplayer == false)
            return;
        m_ChipsAvailable = 1;
        StopMyCoroutines();
        GolfBotManager.Instance.SelectBot();
        BotEnabled = true;
        
        CheckAndInitAIData();
        // From here on, each turn change and each ball stop can start a new aim-and-hit run.
        MatchManager.onTurnChanged += BallCanBeHitted;
        BallBehaviour.onBallStopped += BallStopped;
        
    }

    public void DisableBot() {
        BotEnabled = false;
        MatchManager.onTurnChanged -= BallCanBeHitted;
        BallBehaviour.onBallStopped -= BallStopped;
    }

    /// <summary>
    /// On any ball stop, zone switching ends and running aim or drift coroutines are stopped. In
    /// singleplayer the next shot then starts, because the bot plays every turn there.
    /// </summary>
    private void BallStopped(string ballOwnerId) {
		
		m_AIData.ZoneSwitchingActive = false;
        m_ShotIsMoving = false;
        StopMyCoroutines();
        if (MatchInfo.ItIsSingleplayer) {
            BallCanBeHitted();
        }

    }


    private void DebugLastShotDistance() {
        float distance = Vector3.Distance(m_LastShotOrigin, BallsManager.MyBall.transform.position);
        
    }

    /// <summary>
    /// Entry point for a bot turn. It clears any previous run, then starts AimAndHit in
    /// singleplayer, or in multiplayer only when the local player is not on turn and the ball can
    /// be hit.
    /// </summary>
    private void BallCanBeHitted() {
        m_AIData.ZoneSwitchingActive = false;
		CheckAndInitAIData();

        bool shouldStart = false;
        m_ShotIsMoving = false;
        StopMyCoroutines();
        if (MatchInfo.ItIsSingleplayer) {
            shouldStart = true;
        }
        else {
            if (MatchManager.ItIsMyTurn == false && MatchManager.BallCanBeHit) {
                shouldStart = true;
            }
        }      
        
        if (shouldStart) {
            // The iterator is stored so that StopMyCoroutines can stop this run later.
            StartCoroutine(m_AimAndHit = AimAndHit());
        }
    }


    /// <summary>
    /// With the bot off, it only sets BotEnabled and finishes without aiming, so the following call
    /// aims. Otherwise it waits for a full SimulateAiming run.
    /// </summary>
    IEnumerator AimAndHit() {
        if (m_SimulateAiming != null) StopCoroutine(m_SimulateAiming);
        if (BotEnabled) {
            yield return StartCoroutine(m_SimulateAiming = SimulateAiming());
        }
        else {
            BotEnabled = true;
            yield return null;
        }
    }

    /// <summary>
    /// Moves the camera the way a player would: it turns toward each aim point in turn, pausing
    /// between them, and shoots once the last point, which has no offset, is reached.
    /// </summary>
    IEnumerator SimulateAiming() {
		CheckAndInitAIData();
        // No rotation while shots are moving
        m_ShotIsMoving = false;
        if (m_RotationWhileShotMoving != null) StopCoroutine(m_RotationWhileShotMoving);
        yield return null;

        if (MatchInfo.ItIsSingleplayer == false) {
            // The first turn comes while the connecting screen is still up: the shot waits for the match.
            while (!MatchManager.MatchIsPlayed) yield return null;
            yield return new WaitForSeconds(Random.Range(0.5f, 3f));
        }

        BallBehaviour currentBall = CurrentBall();
        AI_Target target = SelectTarget(currentBall);
        // The aim error is decided once, here; the aim points only shape the camera's path toward
        // this vector.
        m_ShotVector = BotAimAdjustVector(currentBall, target);


        Vector3 aimVectorToProcess = Vector3.zero;
        Vector3 cameraLookRight = Vector3.zero;
        float currentAngleDifference = 0;
        float rotateSpeed = MAXAIMSPEED;
        float percentRotationComplete = 0f;

        // Signed angle from the camera to the shot, positive when the shot lies on the camera's
        // right. It seeds the offsets of the generated aim points.
        float initialAngleDifference = Vector3.Angle(m_ShotVector, CameraManager.Instance.lookDirection);
        if (IsTargetOnRight(m_ShotVector, CameraManager.Instance.transform.right) == false) {
            initialAngleDifference *= -1;
        }

        float shotDistance = Vector3.Distance(currentBall.transform.position, target.transform.position);

        // Example: a target 3 units away limits the list to 1 or 2 aim points, and the last one
        // always has offset 0.
        AI_AimData[] aimData = GenerateBotAimData(initialAngleDifference, shotDistance);
        int aimDataIndex = -1;

        bool initialPass = true;
        bool aim = true;
        bool shouldHitBall = false;
       
        bool overRotatedTarget = false;

        float lastAngleDifference = 0f;

        while (aim) {
            
            ///
            /// Detemermine if the aim loop is complete (is within rotation threshold)
            /// Get the next batch of aiming data... if there is not more, then done with aim
            /// 
            if (currentAngleDifference <= AIMROTATIONTHRESHOLD || overRotatedTarget) {
                // An aim point is done when the camera is within AIMROTATIONTHRESHOLD of it or has
                // started turning away from it. The second test catches a frame step that jumps
                // past the point.
                aimDataIndex++;
                if (aimDataIndex < aimData.Length) {

                    // Each aim point is the final shot vector turned by its offset around the
                    // vertical axis.
                    aimVectorToProcess = Quaternion.Euler(0f, aimData[aimDataIndex].AimOffset, 0f)* m_ShotVector;

                    // Resets the base angle that the easing ratio divides by, now for this aim
                    // point.
                    initialAngleDifference = Vector3.Angle(aimVectorToProcess, CameraManager.Instance.lookDirection);
                    // The camera's right, taken as its look direction turned 90 degrees about the
                    // vertical axis, decides which way to turn.
                    cameraLookRight = Quaternion.Euler(0f, 90, 0f) * CameraManager.Instance.lookDirection;

                    // Baseline for detecting an overshoot on the first frame of this point.
                    lastAngleDifference = Vector3.Angle(aimVectorToProcess, CameraManager.Instance.lookDirection);
                    overRotatedTarget = false;

                    yield return new WaitForSeconds(aimData[aimDataIndex].AimDelay);
                }
                else {
                    // No aim points are left, so the loop ends and the ball is hit.
                    aim = false;
                    shouldHitBall = true;
                }
            }

            ///
            /// Rotate the camera 
            /// 
            if (aim) {
                currentAngleDifference = Vector3.Angle(aimVectorToProcess, CameraManager.Instance.lookDirection);
                // The gap left runs from 1 down to 0 as it closes, so with QuartOut the turn starts
                // fast and slows near the target; an aim already on its vector has no gap (0).
                rotateSpeed = Easer.Ease(EaserEase.QuartOut, 0f, aimData[aimDataIndex].AimSpeed, initialAngleDifference > 0 ? currentAngleDifference / initialAngleDifference : 0f);
                // The sign picks the turn direction from the dot product with the camera's right;
                // the magnitude is the eased speed.
                CameraRotationInput.RotationValue = (IsTargetOnRight(aimVectorToProcess, cameraLookRight) ? 1 : -1) * rotateSpeed;

                // A growing angle means the camera has passed the point; the next pass of the loop
                // moves on.
                if (currentAngleDifference > lastAngleDifference) {
                    overRotatedTarget = true;
                }

                lastAngleDifference = currentAngleDifference;
            }
            yield return null;

        }


        // Stops the camera turning before the shot.
        CameraRotationInput.RotationValue = 0;

        
        if (shouldHitBall) { 
            HitBall(target);
        }

    }

    void HitBall(AI_Target target) {
        
        StartCoroutine(HitBall_CR(target, BallHitDelay()));
    }

    IEnumerator HitBall_CR(AI_Target target, float delay) {
        yield return new WaitForSeconds(delay);


        BallBehaviour currentBall = CurrentBall();
        // Recorded even when the target is null and no shot follows.
        m_LastShotOrigin = currentBall.transform.position;

        // this can happen if the bot has returned a null target
       if (target == null)
            yield break;

        float hitPower = CalculateHitPower(currentBall, target);
        
        bool chipShot = false;
       // decide is chip or putt
        if (target.CanChip && m_ChipsAvailable > 0) {
            m_ChipsAvailable--;
            chipShot = true;
        }


		// Zone switching stays on while the ball moves; BallStopped or the next BallCanBeHitted
		// turns it off.
		m_AIData.ZoneSwitchingActive = true;
		// Captured before the shot so that a ball that falls out can be returned to this zone.
		m_LastSafeZone = m_AIData.ActiveZone;
		currentBall.MakeShot(m_ShotVector, hitPower, chipShot, BotMatchManager.BotID);
        StartCoroutine(m_RotationWhileShotMoving = SimulateRotationWhileShotMoving());

    }

    /// <summary>
    /// While the ball rolls, it changes the camera rotation every 0.5 to 2.5 s. About 45% of the
    /// time the new value is a random speed within ±0.7, otherwise it is 0, and it blends in from
    /// the old speed over 0.2 to 0.5 s.
    /// </summary>
    IEnumerator SimulateRotationWhileShotMoving() {
        float currentRotationSpeed = 0f;
        float lastRotationSpeed = 0f;
        float currentRotationDuration = 0f;
        float speedTransitionTime = 0.5f;
        float speedTransitionCount = 0f;
        m_ShotIsMoving = true;
        yield return new WaitForSeconds(Random.Range(0.2f, 1f));
        while (m_ShotIsMoving) {
            // The duration starts at 0, so the first frame picks a speed at once.
            currentRotationDuration -= Time.deltaTime;

            if (currentRotationDuration < 0) {
                lastRotationSpeed = currentRotationSpeed;
                currentRotationDuration = Random.Range(0.5f, 2.5f);
                currentRotationSpeed = (Random.value > 0.55f ? Random.Range(-0.7f, 0.7f) : 0f);
                speedTransitionTime = Random.Range(0.2f, 0.5f);
                speedTransitionCount = speedTransitionTime;
            }

            if (speedTransitionCount > 0) {
                // count/time runs from 1 down to 0, so the value moves from the last speed to the
                // new one. For example, 0.25 s left of a 0.5 s blend gives their midpoint.
                CameraRotationInput.RotationValue = Mathf.Lerp(currentRotationSpeed, lastRotationSpeed, speedTransitionCount / speedTransitionTime);
            }
            else {
                CameraRotationInput.RotationValue = currentRotationSpeed;
            }

            speedTransitionCount -= Time.deltaTime;

            yield return null;
        }
        
    }

    /// <summary>
    /// The LimitBotAims pref cuts the wait to 0.1 s; otherwise it is 0.5 to 3 s.
    /// </summary>
    float BallHitDelay() {
        if (EPrefs.GetBool(MGConst.LimitBotAims)) {
            return 0.1f;
        }
      
        return Random.Range(0.5f, 3f);
    }



    /// <summary>
    /// Picks the shot target among the active zone's targets. It takes a random chip target when
    /// the chip roll passes; otherwise a random non-chip target that is the cup or has a clear
    /// line; then any non-chip target; then the first zone target.
    /// </summary>
    AI_Target SelectTarget(BallBehaviour ball) {

        AI_Target selectedTarget = null;

        if(m_AIData == null) {
            CheckAndInitAIData();
        }

        AI_Target[] zoneTargets = m_AIData.GetZoneTargets();
        List<AI_Target> validTargets = new List<AI_Target>();
        List<AI_Target> allOtherTargets = new List<AI_Target>();
        List<AI_Target> chipTargets = new List<AI_Target>();
        bool validShot = false;

        foreach (AI_Target potentialTarget in zoneTargets) {
            // Every target is unmarked first, so only the chosen one ends up marked.
            potentialTarget.MakeSelectedTarget(false);

            if (potentialTarget.CanChip) {
                chipTargets.Add(potentialTarget);
            }
			else {

				validShot = false;

				// The cup counts as valid without a line check.
				if (potentialTarget.IsCup) {
					validShot = true;
				}
				else {
					if (IsBallToTargetClear(ball, potentialTarget)) {
						validShot = true;
					}
				}

				if (validShot) {
					validTargets.Add(potentialTarget);
				}

				// Every non-chip target goes here, clear or not, as the fallback pool.
				allOtherTargets.Add(potentialTarget);
			}

        }


        // Higher aggression gives a higher threshold and so more chip shots. The roll passes when
        // the threshold beats a uniform random value in 0..1.
        float chipThreshold = Easer.Ease(EaserEase.QuartInOut, 0f, 1f, BotData.Aggression);
        float chipCalc = (1f-Random.value);
        bool shouldChipShot = chipThreshold > chipCalc;

        if (m_ChipsAvailable <= 0) {
            shouldChipShot = false;
        }
        // Pref order matters: ForceChipShot overrides the no-chips-left rule, and NoChipShot,
        // checked last, overrides both.
        if (EPrefs.GetBool(MGConst.ForceChipShot)) {
            shouldChipShot = true;
        }

        if (EPrefs.GetBool(MGConst.NoChipShot)) {
            shouldChipShot = false;
        }


        // A passed chip roll with no chip targets falls through to the normal targets.
        if (shouldChipShot && chipTargets.Count > 0) {
            selectedTarget = chipTargets[Random.Range(0, chipTargets.Count)];
        }
        else if (validTargets.Count > 0) {
            selectedTarget = validTargets[Random.Range(0, validTargets.Count)];
        }

        if (selectedTarget == null) {
            if (allOtherTargets.Count > 0) {
                selectedTarget = allOtherTargets[Random.Range(0, allOtherTargets.Count)];
            } else {
                // Reached when every zone target is a chip target; the chip rules are bypassed
                // here.
                selectedTarget = zoneTargets[0];
            }
        }

        selectedTarget.MakeSelectedTarget(true);
        return selectedTarget;
    }


    /// <summary>
    /// The line counts as clear only when the first collider hit within 100 units along the
    /// ball-to-target ray, ignoring the AI_Zones layer, is tagged AI_Target. No hit counts as
    /// blocked.
    /// </summary>
    bool IsBallToTargetClear(BallBehaviour ball, AI_Target target) {
        bool shotClear = false;
        RaycastHit rayHit;
        Vector3 rayVector = target.transform.position - ball.transform.position;
        Ray ray = new Ray(ball.transform.position, rayVector);
        Debug.DrawRay(ball.transform.position, rayVector, Color.red, 4f);


        int aiLayer = LayerMask.NameToLayer("AI_Zones");
        int layerMask = 1 << aiLayer;
        // Inverted mask: every layer except AI_Zones.
        layerMask = ~layerMask;


        if (Physics.Raycast(ray, out rayHit, 100f, layerMask)) {
            if (rayHit.collider.tag == "AI_Target") {
                shotClear = true;
            }
        }

        return shotClear;
    }


    /// <summary>
    /// The target's height is set to the ball's height, so the result is a flat unit direction.
    /// </summary>
    Vector3 ShotVector(BallBehaviour ball, AI_Target target) {
        Vector3 targetPosition = target.transform.position;
        targetPosition.y = ball.transform.position.y;


        return (targetPosition - ball.transform.position).normalized;
    }


    /// <summary>
    /// Turns the true shot direction by a random yaw error. Example: AimAccuracy 0.8 with the shot
    /// 2 degrees from the camera gives a cap of 4 and a variance of 0.8, so the error lies within
    /// ±0.8 degrees; an accuracy of 1 gives no error.
    /// </summary>
    Vector3 BotAimAdjustVector(BallBehaviour ball, AI_Target target) {
        Vector3 shotVector = ShotVector(ball, target);

        
        float playerSkillAimAccuracy = BotData.AimAccuracy;
        if(target.OverrideBotAccuracy) {
            playerSkillAimAccuracy = target.OverrideBotAccuracyValue;
        }
        
        

        float shotCamDifference = Vector3.Angle(shotVector, CameraManager.Instance.lookDirection);
        float maxAngleVariance = 10;
        // The cap shrinks when the camera already looks almost along the shot: 1 degree when under
        // 1 degree apart, 4 when under 4, otherwise 10.
        if (shotCamDifference < 1)
            maxAngleVariance = 1;
        else if (shotCamDifference < 4)
            maxAngleVariance = 4;

        float playerAimVariance = (1f - playerSkillAimAccuracy) * maxAngleVariance;
        float adjustment = playerAimVariance * Random.Range(-1f, 1f);
        shotVector = Quaternion.Euler(0f, adjustment, 0f) * shotVector;

        return shotVector;
    }

    /// <summary>
    /// Cup targets get their power from distance and height; other targets use their own HitPower.
    /// Unless the target overrides it, the profile's power error is applied, and the result is
    /// clamped to 0..1. A null target gives 0.
    /// </summary>
    float CalculateHitPower(BallBehaviour ball, AI_Target target) {
        float basePower = 0f;
        float power = 0f;
		float heightAdjust = 0f;

        if (target == null) {
            return 0f;
        }

        if (target.IsCup) {
            heightAdjust = target.transform.position.y - ball.transform.position.y;
            float heightCurve = 1f;
            // Height factor examples: a cup 0.5 above gives 1.5, and 1 or more above gives 2. A
            // cup 0.5 below gives 0.5, lerped to 0.65, and 1 or more below gives 0.3.
            if (heightAdjust > 0) {
                heightCurve = 1f + Mathf.InverseLerp(0, 1f, heightAdjust);
            }
            else {
                heightCurve = 1f-Mathf.InverseLerp(0, -1f, heightAdjust);
                heightCurve = Mathf.Lerp(0.3f, 1f, heightCurve);
            }

            float distance = Vector3.Distance(ball.transform.position, target.transform.position);
            // A cup 80 units away gives 1 here, before the easing curve shapes the value.
            float curveDistance = distance / m_MaxPowerDistance;
            basePower = curveDistance;
            basePower = Easer.Ease(EaserEase.QuartIn, 0, 1f, curveDistance);
            basePower *= heightCurve;
        }
        else {
            basePower = target.HitPower;
        }


        if (target.OverrideBotHitPower) {
            power = basePower;
        }
        else {
            power = BotPowerAdjust(basePower);
        }

        power = Mathf.Clamp(power, 0f, 1f);
        return power;
    }

    /// <summary>
    /// Scales the power by up to ±(1 - PowerAccuracy) × 0.5. Example: accuracy 0.6 and a base of
    /// 0.5 give ±0.2 of the base, so 0.4 to 0.6.
    /// </summary>
    private float BotPowerAdjust(float basePower) {

        float powerVariance = 0.5f;
        float finalPower = basePower;
        float maxPowerVarianceForBaseLevel = (1f - BotData.PowerAccuracy) * powerVariance;
        float adjust = Random.Range(-1f, 1f);

        finalPower = basePower + (basePower * maxPowerVarianceForBaseLevel * adjust);

        return finalPower;
    }


    Transform GetCup() {
		return FindObjectOfType<HoleController>().GetComponent<Transform>();

    }


    /// <summary>
    /// A positive dot product means the direction points toward the given right vector; exactly
    /// perpendicular counts as left.
    /// </summary>
    bool IsTargetOnRight(Vector3 direction, Vector3 right) {
        float dot = Vector3.Dot(direction, right);
        return dot > 0;
    }




    /// <summary>
    /// The bot plays the local ball in singleplayer and the other ball in multiplayer.
    /// </summary>
    BallBehaviour CurrentBall() {
		if (MatchInfo.ItIsSingleplayer) {
			return BallsManager.MyBall;
		}
		else {
			return BallsManager.OtherBall;
		}
    }


    /// <summary>
    /// Builds totalAims + 1 aim points, each offset derived from the one before, starting at
    /// startingAimOffset. The last is forced to offset 0, so aiming ends on the shot vector;
    /// LimitBotAims leaves only that final point.
    /// </summary>
    public AI_AimData[] GenerateBotAimData(float startingAimOffset, float shotDistance, int minAims = 0, int maxAims = 5) {

        int totalAims = DetermineNumberOfAimPoints(shotDistance, startingAimOffset, minAims, maxAims);
        if (EPrefs.GetBool(MGConst.LimitBotAims)) {
            totalAims = 0;
        }
        AI_AimData[] aimData = new AI_AimData[totalAims+1];
        float lastAimOffset = startingAimOffset;

        for (int i = 0; i < aimData.Length; i++) {
            aimData[i] = new AI_AimData();
            // i divided by the count: with 5 points only the last reaches 0.8 and gets the slow
            // end-of-aim cap; with 4 or fewer, none passes 0.75.
            float percentComplete = i / (float)aimData.Length;
            aimData[i].AimSpeed = GenerateAimSpeed(percentComplete, lastAimOffset);
            aimData[i].EaseType = GenerateEaseType();

            bool zeroOutOffset = i == (aimData.Length-1);
            aimData[i].AimOffset = GenerateAimOffset(lastAimOffset, zeroOutOffset);
            aimData[i].AimDelay = GenerateAimDelay();

            lastAimOffset = aimData[i].AimOffset;

        }

        return aimData;
    }

    /// <summary>
    /// Random speed in 0.1..1, capped at 0.2 late in the sequence. For offsets over 45 degrees the
    /// floor rises to 0.5, or half the time to 0.65 with a cap of 2 that the clamp cuts back to 1.
    /// LimitBotAims sets 2 after the clamp.
    /// </summary>
    private float GenerateAimSpeed(float percentComplete, float aimOffset) {
        float aimSpeed = 0;
        float maxAimMult = 1f;
        float minAimMult = 0.1f;

        if (percentComplete > 0.75f) {
            maxAimMult = 0.2f;
        }
        else if(Mathf.Abs(aimOffset) > 45) {
            minAimMult = 0.5f;
            if (Random.value < 0.5f) {
                maxAimMult = 2f;
                minAimMult = 0.65f;
            }
        }

        float preClamp = Random.Range(minAimMult, maxAimMult * MAXAIMSPEED);
        aimSpeed = Mathf.Clamp(preClamp, 0.1f, 1.0f);
        if (EPrefs.GetBool(MGConst.LimitBotAims)) {
            aimSpeed = 2f;
        }

        return aimSpeed;
    }

    /// <summary>
    /// For a positive last offset, the new one lies between a negative bound and the last offset.
    /// Example: last 30 gives a bound down to -15 and a result in [bound, 30]; last 60 keeps that
    /// bound but halves the top to 30; last 5 limits the bound to -5.
    /// </summary>
    private float GenerateAimOffset(float lastAimOffset, bool zeroOutOffset = false) {
        float aimOffset = 0f;
        float maxOffset = 15;
        if (lastAimOffset < 10) {
            maxOffset = lastAimOffset;
        }
        if (zeroOutOffset) {
            return 0f;
        }
        float min = Random.Range(0,maxOffset);
        if (lastAimOffset > 0) {
            min = min * -1;
        }
        if (Mathf.Abs(lastAimOffset) > 45) {
            lastAimOffset = lastAimOffset * 0.5f;
        }
        aimOffset = Random.Range(min, lastAimOffset);

        return aimOffset;
    }


    /// <summary>
    /// Mostly up to 0.5 s, with a 15% chance of up to 3 s; LimitBotAims fixes it at 0.1 s.
    /// </summary>
    private float GenerateAimDelay() {
        float delay = 0f;
        float maxDelay = 0.5f;
        if (Random.value < 0.15f) {
            maxDelay = 3f;
        }
        delay = Random.value * maxDelay;
        if (EPrefs.GetBool(MGConst.LimitBotAims)) {
            delay = 0.1f;
        }
        return delay;
    }


    private EaserEase GenerateEaseType() {

        return EaserEase.QuartOut;
    }

    /// <summary>
    /// Random.Range with ints excludes its upper bound. With the caller's defaults the result is 0
    /// to 4, or 0 to 1 when the target is under 5 units away or the camera is within 3 degrees of
    /// the shot.
    /// </summary>
    private int DetermineNumberOfAimPoints(float distance, float differenceAngle, int minAims = 1, int maxAims = 5) {
        int optimalAims = 1;

        float closeTargetDistance = 5;
        if (distance < closeTargetDistance) {
            maxAims = 2;
        }
        if (Mathf.Abs(differenceAngle) < 3) {
            maxAims = 2;
        }


        return Random.Range(minAims, maxAims);
    }

    /// <summary>
    /// Stops the running coroutines by the iterators they were started with.
    /// </summary>
    private void StopMyCoroutines() {

        if (m_AimAndHit != null) StopCoroutine(m_AimAndHit);
        if (m_SimulateAiming != null) StopCoroutine(m_SimulateAiming);
        if (m_RotationWhileShotMoving != null) StopCoroutine(m_RotationWhileShotMoving);
    }

    /// <summary>
    /// Puts the local ball back where the bot's last shot started.
    /// </summary>
    public void ResetToLastShotOrigin() {
        BallsManager.MyBall.ResetBallPostiton(m_LastShotOrigin);
    }

    /// <summary>
    /// Acts only for the bot's own ball. It switches zones back to the one saved in HitBall_CR,
    /// logging an error first when none was saved.
    /// </summary>
    public void HandleBallFellOut(string playerID) {
		Debug.Log($"Reset Bot Zone: A - ID: {playerID}");

		if (playerID != BotMatchManager.BotID)
			return;

		if (m_LastSafeZone == null)
			Debug.LogError("For some reason the last safe zone is null");

		Debug.Log("Reset Bot Zone: B");
		m_AIData.SwitchZones(m_LastSafeZone, true);
    }
}
