using UnityEngine;

public class EventFeedback : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Unity runs this on every activation, so each toggle logs once.
    /// </summary>
    private void OnEnable()
    {
        Debug.Log("*** I Getting Enabled!!!: " + gameObject.name);
    }

    /// <summary>
    /// Also runs when the object is destroyed.
    /// </summary>
    private void OnDisable()
    {
        Debug.Log("*** I am disabling!!!" + gameObject.name);
    }
}
