/*
 * Main menu buttons: start the game scene, open the shop, or quit. The settings button hides the
 * menu and overlays the settings scene additively, and a coroutine shows the menu again once that
 * scene unloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    [SerializeField] private GameObject menu;

    private void Start()
    {
        AudioManager.Manager.PlayMenuBackground();
    }

    public void StartGame()
    {
        AudioManager.Manager.ButtonOnClick();
        AudioManager.Manager.StopMenuBackground();
        SceneManager.LoadScene("GameScene1");
    }

    public void SettingsButton()
    {
        AudioManager.Manager.ButtonOnClick();
        menu.SetActive(false);
        SceneManager.LoadScene("_Settings", LoadSceneMode.Additive);
        StartCoroutine(OutSettings());
    }

    public void ShopButton()
    {
        AudioManager.Manager.ButtonOnClick();
        SceneManager.LoadScene("_ShopMenu");
    }

    IEnumerator OutSettings()
    {
        do
        {
            // Polls every 0.05 real seconds; sceneCount drops back to 1 once the settings scene
            // unloads.
            yield return new WaitForSecondsRealtime(0.05f);

        } while (SceneManager.sceneCount > 1);

        menu.SetActive(true);
    }

    public void GameExitButton()
    {
        Application.Quit();
    }
}
