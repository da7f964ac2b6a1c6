/*
 * Shows a chosen smile sprite with an animator "Show" trigger and slides a smile-selection window
 * in and out. Sending a smile shows it locally, passes its index to other players through
 * InGameChatManager, and toggles the window. A received smile only updates the sprite and
 * animation. The window's open state lives in isShown, which only ShowWindow flips. Update closes
 * the window when the mouse is pressed outside it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChatPanel : MonoBehaviour {
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private Image smile;
    [SerializeField]
    private List<ChatItem> chatItems;
    [SerializeField]
    private RectTransform window;

    private float hiddenPositionX;
    private bool isShown;

    public static ChatPanel instance = null;

    private void Awake()
    {
        instance = this;

        // The window's starting X from the scene is kept as its hidden position, and showing
        // slides it to local X 0.
        hiddenPositionX = window.localPosition.x;
    }

    public void ReceiveSmile(int index)
    {
        SetupSmile(index);
    }

    public void SendSmile(int index)
    {
        // A new send is ignored while base layer 0 is still in the "Smile" state, so nothing is
        // shown, sent or toggled.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Smile"))
        {
            return;
        }

        SetupSmile(index);
        InGameChatManager.instance.SendSmile(true, index);
        // ShowWindow toggles rather than opens, so after a send from the open window this closes
        // it.
        ShowWindow();
    }

    public void ShowWindow()
    {
        isShown = !isShown;

        if (isShown)
        {
            window.gameObject.transform.DOLocalMoveX(0, 0.2f);
        }
        else
        {
            window.gameObject.transform.DOLocalMoveX(hiddenPositionX, 0.2f);
        }
    }

    private void SetupSmile(int index)
    {
        smile.sprite = GetSelectedSmile(index).sprite;
        animator.SetTrigger("Show");
    }

    private ChatItem GetSelectedSmile(int index)
    {
        // This picks the first item whose index matches, so list order decides between duplicates.
        return chatItems.FirstOrDefault(r => r.index == index);
    }

    private void Update()
    {
        ClickedOutside(window);
    }

    private void ClickedOutside(RectTransform rect)
    {
        // Checked every frame while the button is held, but the first call closes the panel and
        // clears isShown, so it fires once.
        if (Input.GetMouseButton(0) && isShown && !RectTransformUtility.RectangleContainsScreenPoint(rect, Input.mousePosition, Camera.main))
        {
            ShowWindow();
        }
    }
}
