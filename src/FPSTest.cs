using UnityEngine;

/// <summary>
/// Draws frame time and FPS in the top-left corner.
/// </summary>
public class FPSTest : MonoBehaviour
{
    #region Variable
    /// <summary>The Update method of this class uses Time.deltaTime to calculate an exponentially smoothed moving average.
    /// <para>deltaTime by itself contains just noise so we need to use this methode for a accurate FPS</para>
    /// </summary>
    private float deltaTime = 0.0f;
    #endregion Variable

    #region Unity Callback
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        // Moves 10% toward each new frame time, so at a steady 20 ms a 10 ms frame only brings the
        // average to 19 ms.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

        if (PlayerPrefs.HasKey("UnlimitedBoosters"))
        {
            return;
        }
    }

    //Output
    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        // The label height is 2% of the screen height, while the font is 4%; the text can draw
        // beyond the rect.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 4 / 100;
        style.normal.textColor = new Color(.5f, .5f, .5f, 1);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
    #endregion Unity Callback

}
