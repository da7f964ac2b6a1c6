using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup: a title, a description and the buttons its type asks for (ok, yes and no, or none).
/// OK and Yes answer yes, No answers no; the answer closes the window.
/// </summary>
public class PopUpWindow : MonoBehaviour
{
    public enum Type { ok, yesNo, none }
    public enum Result { yes, no }

    public class Info
    {
        public string title;
        public string description;
        public Type type;
    }

    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text descriptionText;
    [SerializeField]
    private GameObject okButton;
    [SerializeField]
    private GameObject yesButton;
    [SerializeField]
    private GameObject noButton;

    private Action<Result> callback;

    public void Show(Info info, Action<Result> callback)
    {
        this.callback = callback;
        titleText.text = info.title;
        descriptionText.text = info.description;
        okButton.SetActive(info.type == Type.ok);
        yesButton.SetActive(info.type == Type.yesNo);
        noButton.SetActive(info.type == Type.yesNo);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        callback = null;
        gameObject.SetActive(false);
    }

    public void YesPressed()
    {
        Answer(Result.yes);
    }

    public void NoPressed()
    {
        Answer(Result.no);
    }

    void Answer(Result result)
    {
        Action<Result> answered = callback;
        Hide();
        if (answered != null)
            answered(result);
    }
}
