/*
 * Base player craft: Start scales its tuning by the saved upgrade modifiers, registers itself as
 * the static Player and starts four looping coroutines that reload bullets, drain fuel, regenerate
 * health and recharge leaps. Subclasses supply flight, attack and leap and share state through the
 * protected fields. Attacks spend bulletLoaded and the coroutine here refills it. The subclass
 * lowers countLeap and hides leap panels, and LeapPlus restores both. While leapIsTrue is set,
 * invulnerability keeps running. Obstacle hits and an empty tank go through AtDamage, which either
 * kills the craft or starts a blinking invulnerability.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public abstract class AbstractPlayers : MonoBehaviour
{
    [SerializeField] protected int damageAtTouch = 10;
    
    public bool throughBullets;
    public int health;
    
    [SerializeField] protected float speedX;
    [SerializeField] protected float rangeLeap;
    [SerializeField] protected float timeLeap;
    [SerializeField] protected float cooldownLeap;
    [SerializeField] protected float maxBulletLoaded;
    public float cooldownBullets;
    [SerializeField] protected float costsFuelPerSecond;
    [SerializeField] protected float timeLifeRegeneration;
    [SerializeField] protected int countLifeReheneration;
    [SerializeField] private int numberLayersForInvulnerable;
    [SerializeField] private float timeInvulneruble;
    public float bulletsScale = 1;
    
    [SerializeField] protected GameObject bulletPrefab;
    
    [SerializeField] protected AudioClip shotPlayer;
    [SerializeField] protected float volumeShotPlayer;
    [SerializeField] protected AudioClip deadPlayer;
    [SerializeField] protected float volumeDeadPlayer;
    [SerializeField] protected AudioClip hitPlayer;
    [SerializeField] protected float volumeHitPlayer;
    [SerializeField] protected AudioClip leapPlayer;
    [SerializeField] protected float volumeLeapPlayer;
    [SerializeField] protected AudioClip fewFuel;
    [SerializeField] protected float volumeFewFuel;
    [SerializeField] protected AudioClip addHealth;
    [SerializeField] protected float volumeAddHealth;
    [SerializeField] protected ParticleSystem particleDead;

    [SerializeField] protected Slider fuelSlider;
    [SerializeField] protected Slider invulnerubleSlider;

    [SerializeField] protected float bulletLoaded;
    [SerializeField] protected GameObject[] leapCountPannels;
    
    protected bool controlIsOpen = true;
    
    protected float maxFuelCount = 1;
    protected float fuelCount;
    [SerializeField] protected Color fewFuelIndicatorColor;
    [SerializeField] protected Image backgroundFuelSlider;
    [SerializeField] protected float procientFuelCountForIndicatorActivated;
    protected Color standartFuelColor;

    /// <summary>
    /// Values above the number of leap panels are clamped to maxLeapCount, which Start sets to that
    /// same number.
    /// </summary>
    public int CountLeap { 
        get => countLeap;
        set
        {
            if (value <= leapCountPannels.Length)
            {
                countLeap = value;
            }
            else
            {
                countLeap = maxLeapCount;
            }
        }
    }
    private protected int countLeap;
    protected int maxLeapCount;

    protected Vector3 startPos;

    /// <summary>
    /// Set in Start, so it refers to the most recently started craft.
    /// </summary>
    public static AbstractPlayers Player { get; protected set; }

    protected bool leapIsTrue;
    protected int standartLayerNumber;
    /// <summary>
    /// Number of Invulneruble coroutines still running; the normal layer is restored only when this
    /// falls back to zero.
    /// </summary>
    private int countInvulneruble;
    /// <summary>
    /// The same count for runs that show the blinking slider, so overlapping runs hide the slider
    /// only when the last one ends.
    /// </summary>
    private int countInvulnerubleAnim;

    /// <summary>
    /// Modifiers are applied once per Start. The layer and fuel colour captured here are the values
    /// that invulnerability and the low-fuel blink restore.
    /// </summary>
    private void Start()
    {
        timeLifeRegeneration *= SaveProgressManager.TimeLifeRegenerationModifier;
        cooldownLeap *= SaveProgressManager.CooldownLeapsModifier;
        cooldownBullets *= SaveProgressManager.CooldownBulletsModifier;
        bulletsScale *= SaveProgressManager.BulletsScaleModifier;
        health += SaveProgressManager.AddHealthStart;
        
        standartFuelColor = backgroundFuelSlider.color;

        standartLayerNumber = gameObject.layer;

        Player = this;

        maxLeapCount = leapCountPannels.Length;

        startPos = transform.position;

        maxFuelCount *= SaveProgressManager.MaxFuelCountModifier;
        fuelSlider.maxValue = maxFuelCount;
        fuelCount = maxFuelCount;
        fuelSlider.value = fuelCount;

        bulletLoaded = maxBulletLoaded;

        StartCoroutine(CooldownBullets());
        StartCoroutine(CostsFuel());
        StartCoroutine(HealthRegeneration());
        StartCoroutine(CooldownLeap());
    }

    protected abstract void Flight();
    protected abstract void Attack();
    protected abstract void Leap();

    /// <summary>
    /// Both sides take damage: the craft takes the obstacle's damageAtTouch, and the obstacle
    /// receives this craft's damageAtTouch.
    /// </summary>
    protected virtual void AtTouch(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Obstacle"))
        {
            AbstractObstacles obstacle = collision.gameObject.GetComponent<AbstractObstacles>();

            AtDamage(obstacle.damageAtTouch);
            obstacle.AtTouch(damageAtTouch);
        }
    }
    /// <summary>
    /// A hit that would bring health to zero or below calls Dead without subtracting. Otherwise
    /// health drops and a blinking invulnerability of timeInvulneruble seconds starts.
    /// </summary>
    protected virtual void AtDamage(int damage)
    {
        if (health - damage <= 0)
        {
            Dead();
        }
        else
        {
            health -= damage;
            
            AudioManager.Manager.OnePlay(hitPlayer, volumeHitPlayer);

            StartCoroutine(Invulneruble(timeInvulneruble));
        }
    }
    protected virtual void Dead()
    {
        GameManager.Manager.GameOver();
        
        AudioManager.Manager.OnePlay(deadPlayer, volumeDeadPlayer);
        
        Instantiate(particleDead, transform.position, particleDead.transform.rotation);
        
        Destroy(gameObject);
    }

    /// <summary>
    /// Adds one bullet every cooldownBullets seconds while below maxBulletLoaded; the timer keeps
    /// running when the magazine is full.
    /// </summary>
    protected IEnumerator CooldownBullets()
    {
        while (true)
        {
            if (bulletLoaded < maxBulletLoaded)
                 bulletLoaded++;

            yield return new WaitForSeconds(cooldownBullets);
        }
    }
    /// <summary>
    /// When leaps are missing it waits cooldownLeap and adds one, then always waits one more
    /// second. Each recharge therefore takes cooldownLeap plus one second, and when all leaps are
    /// loaded it just polls once a second.
    /// </summary>
    protected IEnumerator CooldownLeap()
    {
        while (true)
        {
            if (countLeap < maxLeapCount)
            {
                yield return new WaitForSeconds(cooldownLeap);
                LeapPlus();
            }

            yield return new WaitForSeconds(1);
        }
            
    }
    /// <summary>
    /// Ticks every half second and subtracts half the per-second cost, so the drain matches
    /// costsFuelPerSecond.
    /// </summary>
    protected IEnumerator CostsFuel()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            
            fuelCount -= costsFuelPerSecond / 2f;

            fuelSlider.value = fuelCount;

            // The threshold is a percentage of capacity: with maxFuelCount 1 and a setting of 20,
            // the warning starts below 0.2. The background colour flips on each tick to blink, and
            // the warning sound plays on each tick.
            if (fuelCount < (maxFuelCount / 100) * procientFuelCountForIndicatorActivated)
            {
                if (backgroundFuelSlider.color == standartFuelColor)
                {
                    backgroundFuelSlider.color = fewFuelIndicatorColor;
                }
                else
                {
                    backgroundFuelSlider.color = standartFuelColor;
                }
                
                AudioManager.Manager.OnePlay(fewFuel, volumeFewFuel);
            }

            
            else
            {
                backgroundFuelSlider.color = standartFuelColor;
            }

            // An empty tank is refilled to half capacity at the cost of one health. The loop
            // carries on while the game is active; otherwise it ends the game, locks controls and
            // stops.
            if (fuelCount <= 0)
            {
                fuelCount = maxFuelCount/2;
                AtDamage(1);
                
                if (GameManager.Manager.gameIsActive)
                    continue;
                
                GameManager.Manager.GameOver();
                controlIsOpen = false;
                break;
            }
        }
    }
    /// <summary>
    /// Health is added before the check, so one last regeneration still happens on the tick that
    /// finds the game inactive.
    /// </summary>
    protected IEnumerator HealthRegeneration()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeLifeRegeneration);
            
            AddHealth(countLifeReheneration);
            
            if (!GameManager.Manager.gameIsActive)
                break;
        }
    }
    private IEnumerator Invulneruble(float time, bool anim = true)
    {
        // The craft sits on the invulnerable layer until time runs out, no leap is in progress and no
        // other invulnerability still runs.
        gameObject.layer = numberLayersForInvulnerable;
        countInvulneruble++;

        var renderer = gameObject.GetComponent<SpriteRenderer>();

        // Each loop waits through two blinks and subtracts 0.1 s, so a time of 1 runs about ten
        // loops.
        float timeBlink = 0.05f;

        // Only animated runs touch the renderer and the slider; leaps pass anim false, so the
        // craft stays visible.
        if (anim)
        {
            countInvulnerubleAnim++;
            invulnerubleSlider.gameObject.SetActive(true);

            invulnerubleSlider.maxValue = time;
            invulnerubleSlider.value = time;
        }

        while (true){
            if (anim)
            {
                renderer.enabled = false;
                invulnerubleSlider.value = time;
            }

            yield return new WaitForSeconds(timeBlink);
            time -= timeBlink;
            
            
            
            if (anim)
            {
                renderer.enabled = true;
                invulnerubleSlider.value = time;
            }
            
            yield return new WaitForSeconds(timeBlink);
            time -= timeBlink;

            if (time <= 0 & !leapIsTrue)
                break;
        }

        if (anim && --countInvulnerubleAnim == 0)
            invulnerubleSlider.gameObject.SetActive(false);
        if (--countInvulneruble == 0)
            gameObject.layer = standartLayerNumber;
    }

    /// <summary>
    /// No upper limit is applied, and the sound plays on every call, including each regeneration
    /// tick.
    /// </summary>
    public void AddHealth(int countAddHP)
    {
        health += countAddHP;
        AudioManager.Manager.OnePlay(addHealth, volumeAddHealth);
    }
    /// <summary>
    /// Caps the tank at maxFuelCount; the slider shows the new amount at the next drain tick.
    /// </summary>
    public void RefillFuel(float refillCount)
    {
        if (fuelCount + refillCount <= maxFuelCount)
            fuelCount += refillCount;
        else
            fuelCount = maxFuelCount;
    }
    public void InvulnerubleStartCoroutine(float time, bool anim = true)
    {
        StartCoroutine(Invulneruble(time, anim));
    }
    /// <summary>
    /// Hides the given slider and fills it to cooldownLeap, its full-cooldown state.
    /// </summary>
    protected void SliderLeapReady(Slider slider)
    {
        slider.gameObject.SetActive(false);
        slider.maxValue = cooldownLeap;
        slider.value = cooldownLeap;
    }

    /// <summary>
    /// Shows the first hidden leap panel and increments countLeap; Player1.Leap hides the first
    /// visible panel, so the panels mirror the count.
    /// </summary>
    public void LeapPlus()
    {
        if (countLeap < maxLeapCount)
        {

            foreach (var panel in leapCountPannels)
            {
                if (!panel.activeInHierarchy)
                {
                    panel.SetActive(true);
                    break;
                }
            }
            countLeap++;
        }
    }
}
