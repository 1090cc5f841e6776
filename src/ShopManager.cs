/*
 * Shop screen controller: on start it registers itself as the static Manager and shows the coin
 * balance, which items refresh after each purchase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    public static ShopManager Manager { get; private set; }

    [SerializeField] private Text coinsText;

    private void Start()
    {
        Manager = this;
        ReloadCoinsText();
    }

    public void ReturnMainMenu()
    {
        AudioManager.Manager.ButtonOnClick();
        SceneManager.LoadScene("_MainMenu1");
    }

    public void ReloadCoinsText()
    {
        coinsText.text = SaveProgressManager.Coins.ToString();
    }
}
