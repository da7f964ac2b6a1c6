/*
 * Runs a weighted lives reward wheel. TurnWheel picks a sector by its Probability weight and sets
 * a target angle five full turns past that sector's angle. Update then eases the wheel toward that
 * angle over three seconds and invokes the chosen sector's RewardCallback. RewardRefill and
 * RewardHours are reward handlers that grant lives through LivesManager and show a label, which is
 * hidden again one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using Tapdaq;
using ExaGames.Common;

[System.Serializable]
public class LivesWheelSector
{
    [Tooltip("Method that will be invoked if this sector will be randomly selected")]
    public UnityEngine.Events.UnityEvent RewardCallback;
    [Tooltip("Chance that this sector will be randomly selected")]
    [Range(0, 100)] public int Probability = 100;
}

public class LivesWheelManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened wheel.
    /// </summary>
    public static LivesWheelManager instance;

    [Header("Game Objects for some elements")]
    public GameObject Circle;
    public Text DeltaCoinsText;

    private bool _isStarted;

    [Header("Params for each sector")]
    public LivesWheelSector[] Sectors;

    private float _finalAngle;
    private float _startAngle;

    private float _currentLerpRotationTime;

    private LivesWheelSector _finalSector;

    private void Awake()
    {
        instance = this;
    }


    public void TurnWheel()
    {
        _currentLerpRotationTime = 0f;

        //Массив со всеми углами, каждый угол под номером из Sectors. Сначала задаем НЕ вероятность
        int[] sectorsAngles = new int[Sectors.Length];
        // The angles use integer division. With 4 sectors they are 90, 180, 270 and 360; with 7
        // sectors they are multiples of 51, ending at 357.
        for (int i = 1; i <= Sectors.Length; ++i)
        {
            sectorsAngles[i - 1] = 360 / Sectors.Length * i;
        }
        //Далее чисто рандомное число от 1 до суммы всех вероятностей

        double randomNumber = Random.Range(1, Sectors.Sum(sector => sector.Probability) + 1);

        // randomNumber runs from 1 to the weight total inclusive, since integer Random.Range
        // excludes its max. The loop picks the first sector whose running sum reaches it. With
        // weights 50, 30 and 20, a draw of 60 passes 50 and reaches 80, so sector 1 wins.
        int probabilitySum = 0;
        // Defaults to the first sector, so Sectors needs at least one entry.
        int finalSectorAngle = sectorsAngles[0];
        _finalSector = Sectors[0];
        //А теперь мы должны понять какому сектору соответствует выпавшее число
        for (int i = 0; i < Sectors.Length; ++i)
        {
            probabilitySum += Sectors[i].Probability;

            if (randomNumber <= probabilitySum)
            {
                finalSectorAngle = sectorsAngles[i];
                _finalSector = Sectors[i];
                Debug.Log("the final sector will be " + finalSectorAngle);
                break;
            }
        }

        //Далее формируем итоговый угол
        int fullTurns = 5;//Константа для того, чтоб барабан прокрутился несколько раз перед финалом. Так красивше

        // For example, 5 * 360 + 180 gives 1980 degrees.
        _finalAngle = fullTurns * 360 + finalSectorAngle;

        _isStarted = true;
    }

    //Обработчик нажатия на кнопку. Запускает анимацию
    public void TurnWheelButtonClick()
    {
        // With an ad ready, the wheel is not turned here; "AdZone" is stored as "lives" before the
        // video is shown. Without one, the wheel turns at once and a video load is requested.
        if (AdManager.IsRewardedVideoReady("rewarded_video"))
        {
            PlayerPrefs.SetString("AdZone", "lives");
            AdManager.ShowRewardVideo("rewarded_video");
        }
        else
        {
            TurnWheel();
            AdManager.LoadRewardedVideo("rewarded_video");
        }

    }

    void Update()
    {
        if (_isStarted)
        {
            float maxLerpRotationTime = 3f;


            _currentLerpRotationTime += Time.deltaTime;

            // The spin ends after three seconds at the latest.
            if (_currentLerpRotationTime > maxLerpRotationTime || Circle.transform.eulerAngles.z == _finalAngle)
            {
                _currentLerpRotationTime = maxLerpRotationTime;
                _isStarted = false;
                // The resting angle modulo 360 becomes the next spin's start, so the wheel
                // continues from where it stopped; 1980 becomes 180.
                _startAngle = _finalAngle % 360;

                _finalSector.RewardCallback.Invoke();

                // Hides the reward label shown by RewardRefill or RewardHours one second after the
                // reward fires.
                StartCoroutine(HideCoinsDelta());
            }
            else
            {
                float t = _currentLerpRotationTime / maxLerpRotationTime;
                // Smootherstep, 6t^5 - 15t^4 + 10t^3, eases the spin in and out: t of 0.5 stays
                // 0.5, while t of 0.1 gives about 0.0086.
                t = t * t * t * (t * (6f * t - 15f) + 10f);
                float currentAngle = Mathf.Lerp(_startAngle, _finalAngle, t);

                Circle.transform.eulerAngles = new Vector3(0, 0, currentAngle);
            }
        }
    }

    public void RewardRefill()
    {
        LivesManager.Instance.refillAllLives();
        DeltaCoinsText.text = "Refill";
        DeltaCoinsText.gameObject.SetActive(true);
    }

    public void RewardHours()
    {
        LivesManager.Instance.getUnlimitedLives();     
        DeltaCoinsText.text = "2 Hours Free";
        DeltaCoinsText.gameObject.SetActive(true);        
    }


    private IEnumerator HideCoinsDelta()
    {
        yield return new WaitForSeconds(1);

        DeltaCoinsText.gameObject.SetActive(false);

    }
}
