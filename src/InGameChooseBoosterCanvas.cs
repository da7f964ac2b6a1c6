/*
 * Declares a Unity component class with an empty body and no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class InGameChooseBoosterCanvas : MonoBehaviour
{

}
