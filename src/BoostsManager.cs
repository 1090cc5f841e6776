/*
 * Runs the timed bullet boosts. Each public method restarts its own coroutine, which changes a
 * field on the given player, shows a countdown slider ticking every 0.1 seconds and resets the
 * field when the countdown ends. The three effects run independently, and the static Manager
 * points to the most recently awakened instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BoostsManager : MonoBehaviour
{
    [SerializeField] private Slider throughBulletsEffectSlider;
    [SerializeField] private Slider largeBulletsEffectSlider;
    [SerializeField] private Slider boostCooldownBulletsEffectSlider;

    private Coroutine throughBulletCoroutine;
    private Coroutine largeBulletCoroutine;
    private Coroutine boostCooldownBulletCoroutine;

    /// <summary>
    /// Player values captured before a scale or cooldown boost, used to undo it on expiry or when a
    /// new pickup restarts the boost.
    /// </summary>
    private float startBulletsScale;
    private float startBulletCooldown;

    public static BoostsManager Manager { get; private set; }

    private void Awake()
    {
        Manager = this;
    }
    public void ThroughBulletsEffect(float time, AbstractPlayers players)
    {
        // Picking up the boost again restarts the countdown at the full time instead of stacking.
        if (throughBulletCoroutine != null)
        {
            StopCoroutine(throughBulletCoroutine);
        }

        throughBulletCoroutine = StartCoroutine(ThroughBulletsEffectCoroutine(time, players));
    }
    private IEnumerator ThroughBulletsEffectCoroutine(float time, AbstractPlayers players)
    {
        // WaitForSeconds counts scaled time, so the duration is multiplied by timeScale to stay
        // near the given seconds in real time: at timeScale 0.5, 10 becomes 5, giving 50 ticks
        // that each last 0.2 real seconds.
        time *= Time.timeScale;
        players.throughBullets = true;
        float timeForUpdateSlider = 0.1f;
        throughBulletsEffectSlider.gameObject.SetActive(true);
        throughBulletsEffectSlider.maxValue = time;
        throughBulletsEffectSlider.value = time;
        // A do-while always runs at least one tick, even for a time of zero or less.
        do
        {
            time -= timeForUpdateSlider;
            throughBulletsEffectSlider.value = time;
            yield return new WaitForSeconds(timeForUpdateSlider);
        }
        while (time > 0);
        throughBulletsEffectSlider.gameObject.SetActive(false);
        players.throughBullets = false;
    }

    public void LargeBulletsEffect(float time, AbstractPlayers players, float largeMod)
    {
        if (largeBulletCoroutine != null)
        {
            // Undoing the running boost before recapturing the base scale keeps multipliers from
            // compounding: base 1 with largeMod 2 stays at 2 after a second pickup, not 4.
            players.bulletsScale = startBulletsScale;

            StopCoroutine(largeBulletCoroutine);
        }

        startBulletsScale = players.bulletsScale;
        largeBulletCoroutine = StartCoroutine(LargeBulletsEffectCoroutine(time, players, largeMod));
    }
    private IEnumerator LargeBulletsEffectCoroutine(float time, AbstractPlayers players, float largeMod)
    {
        time *= Time.timeScale;
        players.bulletsScale *= largeMod;
        float timeForUpdateSlider = 0.1f;
        largeBulletsEffectSlider.gameObject.SetActive(true);
        largeBulletsEffectSlider.maxValue = time;
        largeBulletsEffectSlider.value = time;
        do
        {
            time -= timeForUpdateSlider;
            largeBulletsEffectSlider.value = time;
            yield return new WaitForSeconds(timeForUpdateSlider);
        }
        while (time > 0);
        largeBulletsEffectSlider.gameObject.SetActive(false);
        players.bulletsScale = startBulletsScale;
    }

    public void CooldownBulletsEffect(float time, AbstractPlayers players, float decreaseCooldownPerProcient)
    {

        if (boostCooldownBulletCoroutine != null)
        {
            players.cooldownBullets = startBulletCooldown;

            StopCoroutine(boostCooldownBulletCoroutine);
        }

        startBulletCooldown = players.cooldownBullets;
        boostCooldownBulletCoroutine = StartCoroutine(CooldownBulletsEffectCoroutine(time, players, decreaseCooldownPerProcient));
    }
    private IEnumerator CooldownBulletsEffectCoroutine(float time, AbstractPlayers players, float decreaseCooldownPerProcient)
    {
        time *= Time.timeScale;
        // The argument is a percentage: 25 multiplies the cooldown by 0.75.
        players.cooldownBullets *= (1 - decreaseCooldownPerProcient / 100);
        float timeForUpdateSlider = 0.1f;
        boostCooldownBulletsEffectSlider.gameObject.SetActive(true);
        boostCooldownBulletsEffectSlider.maxValue = time;
        boostCooldownBulletsEffectSlider.value = time;
        do
        {
            time -= timeForUpdateSlider;
            boostCooldownBulletsEffectSlider.value = time;
            yield return new WaitForSeconds(timeForUpdateSlider);
        }
        while (time > 0);
        boostCooldownBulletsEffectSlider.gameObject.SetActive(false);
        players.cooldownBullets = startBulletCooldown;
    }
}
