/*
 * Drives one map level button: UpdateState stores the lock flag, shows up to three stars and sets
 * a lock sprite, while ButtonPressed either saves page, sender and level number to PlayerPrefs and
 * calls MapCanvasGUI.Instance.OnIconActivate, or opens the lock panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class MapLevelUI : MonoBehaviour
{
    [SerializeField] private GameObject[] stars;
    [SerializeField] private Image buttonImage;
    [SerializeField] private Sprite lockSprite;

    public int mapPage;
    public int levelNumber; // used to assign button actions

    public bool IsLocked;

    public string Sender;

    public void UpdateState(int starsCount, bool isLocked)
    {
        IsLocked = isLocked;
        UpdateStars(starsCount);

        // Only locking touches the sprite; a later call with false leaves the lock sprite in
        // place.
        if (isLocked)
        {
            buttonImage.sprite = lockSprite;
        }
    }

    private void UpdateStars(int starsCount)
    {
        // Star k shows once the count reaches k+1, so 2 shows the first two; the array needs at
        // least three entries.
        stars[0].SetActive((starsCount >= 1));
        stars[1].SetActive((starsCount >= 2));
        stars[2].SetActive((starsCount >= 3));
    }

    public void ButtonPressed()
    {
        if (!IsLocked)
        {
            // Communicate the level beng played
            //Communicate sender
            PlayerPrefs.SetInt("MapPage", mapPage);// levelsPage
            Debug.Log("The Level page is " + mapPage);

            PlayerPrefs.SetString("LevelPlaying", Sender);

            PlayerPrefs.SetInt("LevelInt", levelNumber);
            MapCanvasGUI.Instance.OnIconActivate();
        }
        else {
            Debug.Log("The Level is Locked");
            MapCanvasGUI.Instance.LockPanel();
        }
    }
}
