using UnityEngine;

/// <summary>
/// The shop window and its tabs (stars, boosters, lives, balls, aim pointers).
/// </summary>
public class ShopPanel : MonoBehaviour
{
    public static ShopPanel Instance;

    [SerializeField]
    private GameObject window;
    [SerializeField]
    private GameObject[] tabs;

    void Awake()
    {
        Instance = this;
    }

    public void ShowMainShopWindow(bool state)
    {
        window.SetActive(state);
    }

    public void SwitchTab(int index)
    {
        for (int i = 0; i < tabs.Length; i++)
            tabs[i].SetActive(i == index);
    }

    public void ClosePanels()
    {
        SwitchTab(-1);
    }
}
