/*
 * Base for shop upgrades: Start loads the upgrade's count and price from its own save file. Each
 * successful Buy charges coins, applies the subclass effect through EffectAtBuy, multiplies the
 * price and writes count and price back to the same file.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-upgrade state stored as JSON in the item's own file.
/// </summary>
[System.Serializable]
internal class Item
{
    public int count;
    public int price;
}

public abstract class AbstractItems : MonoBehaviour
{
    protected int count;
    [SerializeField] protected int countMax;
    [SerializeField] protected int startPrice;
    [SerializeField] protected float increasBy;
    
    [SerializeField] private Text priceText;
    [SerializeField] private Text countText;
    [SerializeField] private Image buttonImage;

    private int price;
    private string pathToSaves;
    protected int risingPrice = 2;
    /// <summary>
    /// A loaded price of zero, which is what a missing item file returns, becomes startPrice.
    /// </summary>
    protected int Price
    {
        get => price;
        set
        {
            if (value == 0)
            {
                value = startPrice;
            }

            price = value;
        }
    }

    /// <summary>
    /// The string names this upgrade's save file and is appended to the main save path.
    /// </summary>
    public AbstractItems(string pathToSave)
    {
        pathToSaves = pathToSave;
    }
    
    private void Start()
    {
        LoadingSave();
    }

    public void Buy()
    {
        if (count < countMax && SaveProgressManager.Coins >= price)
        {
            EffectAtBuy();

            SaveProgressManager.Coins -= price;
            ShopManager.Manager.ReloadCoinsText();
            AudioManager.Manager.Buy();

            count++;
            // With risingPrice 2, a start price of 100 becomes 200 after the first purchase and
            // 400 after the second.
            price = risingPrice * price;
            ReloadTexts();
            Save();
        }
        else
        {
            AudioManager.Manager.ErrorBuy();
        }
    }

    protected void LoadingSave()
    {
        var item = SaveProgressManager.OutSaveItem(pathToSaves);

        count = item.count;
        Price = item.price;
        
        ReloadTexts();
    }

    protected void ReloadTexts()
    {
        
        priceText.text = price.ToString();
        countText.text = count + "/" + countMax;
    }

    protected void Save() => SaveProgressManager.SaveItemShop(new Item{ count = count, price = price}, pathToSaves);
    
    protected abstract void EffectAtBuy();
}
