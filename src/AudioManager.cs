/*
 * Persistent audio hub: the first instance becomes the static Manager and survives scene loads,
 * and later instances destroy themselves. One-shot effects go through soundSource, scaled by
 * per-clip volumes. Background and menu music share one volume setting, and all three volumes are
 * loaded from SaveProgressManager on Awake. Pausing and resuming scale the music volume by a
 * factor and back.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    [SerializeField] private AudioSource soundSource;
    [SerializeField] private AudioSource backgroundMusicSource;
    [SerializeField] private AudioSource menuMusic;
    [SerializeField] private AudioClip buttonOnClick;
    [SerializeField] private float volumeButtonOnClick;
    [SerializeField] private AudioClip gettingBoost;
    [SerializeField] private float volumeGettingBoost;
    [SerializeField] private AudioClip onBuy;
    [SerializeField] private float volumeOnBuy;
    [SerializeField] private AudioClip errorBuy;
    [SerializeField] private float volumeErrorBuy;

    public static AudioManager Manager { get; private set; }
    /// <summary>
    /// Setters clamp only the upper end to 1; any other value is passed straight to the AudioSource
    /// or AudioListener.
    /// </summary>
    public float SoundVolume
    {
        get
        {
            return soundSource.volume;
        }
        set
        {
            if (value > 1) value = 1;
            soundSource.volume = value;
        }
    }
    /// <summary>
    /// The getter reads only backgroundMusicSource, while the setter writes the same value to
    /// menuMusic as well, so both music sources stay in step.
    /// </summary>
    public float BackgroundMusicVolume
    {
        get
        {
            return backgroundMusicSource.volume;
        }
        set
        {
            if (value > 1) value = 1;
            backgroundMusicSource.volume = value;
            menuMusic.volume = value;
        }
    }
    public float MainVolume
    {
        get
        {
            return AudioListener.volume;
        }
        set
        {
            if (value > 1) value = 1;
            AudioListener.volume = value;
        }
    }

    private void Awake()
    {
        if (Manager == null )
        {
            Manager = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        // Runs in both branches, so a duplicate also applies the saved volumes, including the
        // global AudioListener volume, before its deferred destruction.
        LoadedVolumes();
    }
    public void OnePlay(AudioClip clip , float changeVolume)
    {
        // The final one-shot scale is the current SoundVolume times the clip's own factor, e.g.
        // 0.8 × 0.5 = 0.4.
        soundSource.PlayOneShot(clip, SoundVolume * changeVolume);
    }
    public void PlayBackgroundMusic(AudioClip backgroundClip)
    {
        backgroundMusicSource.clip = backgroundClip;
        backgroundMusicSource.Play();
    }
    public void StopBackgroundMusic()
    {
        backgroundMusicSource.Pause();
    }
    public void ContinueBackgroundMusic()
    {
        backgroundMusicSource.Play();
    }
    /// <summary>
    /// Must be paired with GameContinue using the same nonzero factor: 0.6 × 0.5 gives 0.3, and 0.3
    /// / 0.5 restores 0.6.
    /// </summary>
    public void GameIsPause(float mutingMusicPerProcient)
    {
        BackgroundMusicVolume *= mutingMusicPerProcient;
    }
    public void GameContinue(float mutingMusicPerProcient)
    {
        BackgroundMusicVolume /= mutingMusicPerProcient;
    }
    public void ButtonOnClick()
    {
        OnePlay(buttonOnClick, volumeButtonOnClick);
    }
    public void Buy()
    {
        OnePlay(onBuy, volumeOnBuy);
    }
    public void ErrorBuy()
    {
        OnePlay(errorBuy, volumeErrorBuy);
    }
    public void PlayMenuBackground()
    {
        menuMusic.Play();
    }
    public void StopMenuBackground()
    {
        menuMusic.Stop();
    }
    public void GettingBoost()
    {
        OnePlay(gettingBoost,volumeGettingBoost);
    }
    private void LoadedVolumes()
    {
        MainVolume = SaveProgressManager.MainVolume;
        SoundVolume = SaveProgressManager.SoundVolume;
        BackgroundMusicVolume = SaveProgressManager.BackgroundVolume;
    }
}
