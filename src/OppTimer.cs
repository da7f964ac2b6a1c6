using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The opponent's turn timer, MyTimer's twin: the radial fill empties over the 15 s of his turn.
/// </summary>
public class OppTimer : MonoBehaviour
{
    public static OppTimer Instance;

    public Image cooldown;

    public bool coolingDown;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        cooldown.fillAmount = coolingDown ? cooldown.fillAmount - Time.deltaTime / 15f : 1f;
    }
}
