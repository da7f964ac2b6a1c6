using UnityEngine;

/// <summary>
/// The shop window and its tabs, in the order Stars, Booster, Lives, Balls, Lazer; one tab shows at a time.
/// </summary>
public class ShopPanel : MonoBehaviour
{
    public static ShopPanel Instance;

    [SerializeField]
    private GameObject mainShopWindow;
    [SerializeField]
    private GameObject[] tabPanels;

    void Awake()
    {
        Instance = this;
    }

    public void ShowMainShopWindow(bool state = true)
    {
        mainShopWindow.SetActive(state);
    }

    public void SwitchTab(int tab)
    {
        ClosePanels();
        tabPanels[tab].SetActive(true);
    }

    public void ClosePanels()
    {
        for (int i = 0; i < tabPanels.Length; i++)
            tabPanels[i].SetActive(false);
    }
}
