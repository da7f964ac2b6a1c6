/*
 * Declares a Unity component whose Start and Update methods are empty.
 */
using UnityEngine;

public class TournamentGameModel : MonoBehaviour
{
  void Start () 
  {
  }

  void Update () {

  }
}
