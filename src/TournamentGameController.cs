/*
 * Declares a Unity component whose Start and Update methods are empty.
 */
using UnityEngine;

public class TournamentGameController : MonoBehaviour
{
  void Start () 
  {
  }

  void Update () {

  }
}
