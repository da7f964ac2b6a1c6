using UnityEngine;
using UnityEngine.UI;

// Activated on Game Object
// Starting immediatly when gameobject is active
// Set time interval to deal with
// Raises an event when the round ends
public class RoundTimer : MonoBehaviour 
{
  [SerializeField]
  private float _defaultTimeout;

  [SerializeField]
  private Text _timerLable;

  /// <summary>
  /// Uses integer minutes and seconds. 125.7 shows as "2:5", because seconds are not padded.
  /// </summary>
  void Update () 
  {
    _defaultTimeout -= Time.deltaTime;
    _timerLable.text = ((int) _defaultTimeout / 60).ToString() + ":" + (int) _defaultTimeout % 60;

    // The event fires once, and then the object deactivates, which stops Update.
    if (_defaultTimeout < 0.0)
    {
      if (OnRoundTimerEnd != null)
      {
        OnRoundTimerEnd();
      }

      gameObject.SetActive(false);
    }
  }

  // Event of round finish
  public static event System.Action OnRoundTimerEnd;
}
