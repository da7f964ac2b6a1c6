using UnityEngine;
using UnityEngine.UI;

// INIT with seconds value
// START UPDATE immediatly
// DECREASE timer by time elapsed by per frame
// UPDATE counter value
// DISABLE own gameobject when timer goes less than zero
public class MatchStartTimer: MonoBehaviour 
{
  [HideInInspector]public float _time;
  Text _timer;

  void Awake ()
  {
    _timer = GetComponent<Text> ();
  }

  /// <summary>
  /// Counts down each frame and deactivates itself once the time reaches zero or below.
  /// </summary>
  void Update()
  {
    if (_time > 0.0f) 
    {
      _time -= Time.deltaTime; 
      _timer.text =  _time.ToString("0.0s");
    }
    else
    {
      gameObject.SetActive(false);
    }
  }
}
