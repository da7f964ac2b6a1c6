/*
 * Scrolls a strip of avatars vertically during matchmaking. On StopSpinning it eases the speed
 * down with LeanTween, fades a splash image in and out, and swaps in the enemy's avatar. Along the
 * way it calls ConnectingCanvas to push money. Half a second after the splash fades, it marks the
 * avatar as updated.
 */
using UnityEngine;
using UnityEngine.UI;

public class OppAvatarSpinner : MonoBehaviour
{
    #region --- Field --- //
    [SerializeField] private float _spinSpeed;
    [SerializeField] private float _minSpeed;
    [SerializeField] private float _stopTime;

    [SerializeField] private RawImage _avatarsSpinner;
    [SerializeField] private Image _splash;

    [SerializeField] private Image _avatar;
    private Rect uv;
    #endregion

    #region --- Unity Methods --- //
    private void Awake()
    {
        uv = _avatarsSpinner.uvRect;
    }

    private void Update()
    {
        // Shifting the UV rect's y offset slides the texture inside the image. The rect is cached
        // in Awake and written back each frame.
        uv.y += _spinSpeed * Time.deltaTime;
        _avatarsSpinner.uvRect = uv;
    }
    #endregion

    #region --- Public Methods --- //
    public void StopSpinning() {
        // Each tween update overwrites _spinSpeed, which Update reads. The scroll therefore slows
        // to _minSpeed over _stopTime seconds, and keeps moving at that speed until the spinner is
        // hidden.
        LeanTween.value(gameObject, _spinSpeed, _minSpeed, _stopTime)
            .setOnUpdate(val => { _spinSpeed = val; })
            .setOnComplete(SplashFadeIn);
    }
    #endregion

    #region --- Private Methods --- //
    private void SplashFadeIn() {
        LeanTween.value(gameObject, (Color value) => {
            _splash.color = value;
        }, Color.clear, Color.white, 1f)
            .setOnComplete(SplashFadeOut);
    }

    private void SplashFadeOut() {
        _avatar.gameObject.SetActive(true);
        _avatar.sprite = AvatarController.Instance.EnemyAvatar;
        _avatarsSpinner.gameObject.SetActive(false);

        ConnectingCanvas.Instance.PushMoney();

        LeanTween.value(gameObject, (Color value) => {
            _splash.color = value;
        }, Color.white, Color.clear, 1f)
            .setOnComplete(() => {
                LeanTween.delayedCall(0.5f, () => {
                    ConnectingCanvas.IsAvatarUpdated = true;
                    _avatar.sprite = AvatarController.Instance.EnemyAvatar;
                });
            });
    }
    #endregion
}
