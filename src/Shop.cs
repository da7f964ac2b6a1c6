using UnityEngine;

/// <summary>
/// Real-money shop entries: a product is bought through the Purchaser, which grants it once the store has been paid.
/// </summary>
public class Shop : MonoBehaviour
{
    /// <summary>
    /// What a shop element asked for: its type, its product id, an accessory name and a value.
    /// </summary>
    public class Purchase
    {
        public readonly ShopElement.ElementType type;
        public readonly string shopId;
        public readonly string accessoryName;
        public readonly int value;

        public Purchase(ShopElement.ElementType type, string shopId, string accessoryName, int value)
        {
            this.type = type;
            this.shopId = shopId;
            this.accessoryName = accessoryName;
            this.value = value;
        }
    }

    public static Shop Instance;
    public static Purchase LastPurchase;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// RestoreNum 1 marks a purchase (not a restore), so the Purchaser grants the product when it is paid.
    /// </summary>
    public void BuyConsumable(string shopId)
    {
        PlayerPrefs.SetInt("RestoreNum", 1);
        Purchaser.instance.BuyProductID(shopId);
    }
}
