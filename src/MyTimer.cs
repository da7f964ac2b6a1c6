/*
 * Drives a cooldown image that drains while coolingDown is set and otherwise stays full.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyTimer : MonoBehaviour
{
    public static MyTimer instance;

    public Image cooldown;

    public bool coolingDown;

    public MyTimer()
    {
        instance = this;
    }

    public void SwitchTimer(bool state)
    {
        coolingDown = !state;
    }

    private void Update()
    {
        if (coolingDown)
        {
            // Draining 0.06666667 per second empties a full image in about 15 seconds.
            cooldown.fillAmount -= 0.06666667f * Time.deltaTime;
        }
        else
        {
            cooldown.fillAmount = 1f;
        }
    }
}
