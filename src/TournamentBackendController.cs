/*
 * Declares a Unity component whose Start and Update methods are empty.
 */
using UnityEngine;
using PlayFab.ClientModels;

public class TournamentBackendController : MonoBehaviour 
{
  void Start () 
  { 
  }

  void Update () {

  }
}
