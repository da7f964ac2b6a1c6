/*
 * Declares a Unity component whose Start and Update methods are empty.
 */
using UnityEngine;

public class TournamentBackendModel : MonoBehaviour 
{
  void Start () 
  {
  }

  void Update () {

  }
}
