/*
 * Settings screen. Three sliders, fixed to the 0 to 1 range, start from AudioManager's current
 * volumes and push changes to it as they move. The values are written to the save file only when
 * Return is pressed, which then unloads the scene with build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingsMenuManager : MonoBehaviour
{
    [SerializeField] private Slider mainVolumeSlider;
    [SerializeField] private Slider backgroundMusicVolumeSlider;
    [SerializeField] private Slider soundVolumeSlider;
    void Start()
    {
        // Ranges are set before the values so each volume is placed on a 0 to 1 scale.
        mainVolumeSlider.minValue = 0;
        mainVolumeSlider.maxValue = 1;
        
        backgroundMusicVolumeSlider.minValue = 0;
        backgroundMusicVolumeSlider.maxValue = 1;

        soundVolumeSlider.minValue = 0;
        soundVolumeSlider.maxValue = 1;

        mainVolumeSlider.value = AudioManager.Manager.MainVolume;
        backgroundMusicVolumeSlider.value = AudioManager.Manager.BackgroundMusicVolume;
        soundVolumeSlider.value = AudioManager.Manager.SoundVolume;
    }

    public void ReturnButton()
    {
        AudioManager.Manager.ButtonOnClick();

        SaveProgressManager.MainVolume = AudioManager.Manager.MainVolume;
        SaveProgressManager.BackgroundVolume = AudioManager.Manager.BackgroundMusicVolume;
        SaveProgressManager.SoundVolume = AudioManager.Manager.SoundVolume;
        
        SceneManager.UnloadSceneAsync(1);
    }
    /// <summary>
    /// Deletes the whole save, including coins and upgrades, and not just the record score.
    /// </summary>
    public void ResetRecordButton()
    {
        AudioManager.Manager.ButtonOnClick();
        SaveProgressManager.ResetProgress();
    }
    public void MainVolumeUpdate()
    {
        AudioManager.Manager.MainVolume = mainVolumeSlider.value;
    }
    public void BackgroundMusicVolumeUpdate()
    {
        AudioManager.Manager.BackgroundMusicVolume = backgroundMusicVolumeSlider.value;
    }
    public void SoundVolumeUpdate()
    {
        AudioManager.Manager.SoundVolume = soundVolumeSlider.value;
    }
}
