/*
 * Keyboard-controlled craft built on AbstractPlayers. FixedUpdate moves it sideways, triggers
 * leaps and pulls it back toward its starting height, while Update switches between two attack
 * modes and fires. Mode 1 spends one loaded bullet per shot. Mode 2 charges a sphere that follows
 * the craft and grows as bullets load, then releases it for two bullets.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Player1 : AbstractPlayers
{
    [SerializeField] private float speedY;
    [SerializeField] private Text attackModeText;
    [SerializeField] private string[] attackModeNames = new string[2];
    [SerializeField] private GameObject sphereBulletPtefab;

    private GameObject sphereBullet;
    /// <summary>
    /// Either 1 or 2; subtracting one gives the index into attackModeNames.
    /// </summary>
    private int fightMode = 1;
    private Coroutine coroutineAttackMod2;

    private void FixedUpdate()
    {
        if (controlIsOpen)
        {
            Flight();
            if (controlIsOpen)
            {
                if (Input.GetKeyDown(KeyCode.LeftControl) | Input.GetAxis("Vertical") > 0)
                {
                    Leap();
                }
            }

            // Outside a leap the craft moves back toward startPos.y by at most speedY per step. At
            // 3 units above with speedY 0.5 it moves down 0.5; at 0.2 above it moves down exactly
            // 0.2 and lands. Below the start, the negative value moves it up.
            if (!leapIsTrue && transform.position.y != startPos.y)
            {
                transform.Translate(Vector2.down * Mathf.Clamp(transform.position.y - startPos.y, -speedY, speedY));
            }

        }

        attackModeText.text = attackModeNames[fightMode - 1];

        GameManager.Manager.ReloadHPText(health);
    }

    private void Update()
    {
        // обработка кнопок
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            // Switching in either direction empties the bullets. Entering mode 2 starts charging a
            // new sphere; leaving it stops the charge and destroys any unreleased sphere.
            if (fightMode == 1)
            {
                fightMode = 2;
                bulletLoaded = 0;
                coroutineAttackMod2 = StartCoroutine(CoolDownAttackMode2());
            }
                
            else if (fightMode == 2)
            {
                bulletLoaded = 0;
                fightMode = 1;
                StopCoroutine(coroutineAttackMod2);
                if (sphereBullet != null)
                    Destroy(sphereBullet);
            }
        }
        
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (fightMode == 1)
            {
                Attack();
            }
            
            if (fightMode == 2)
            {
                Attack2();
            }
        }

        if (controlIsOpen)
        {
            if (Input.GetKeyDown(KeyCode.LeftControl) | Input.GetAxis("Vertical") > 0.8f)
            {
                if (!leapIsTrue)
                    Leap();
            }
        }
    }
    
    private void OnCollisionEnter2D(Collision2D collision)
    {
        AtTouch(collision);
    }
    

    protected override void Flight()
    {
        var x = Input.GetAxis("Horizontal");

        transform.Translate(x * speedX * Vector2.right);
    }
    /// <summary>
    /// Spends a leap only when one remains, hiding the first visible panel so the panels keep
    /// matching countLeap.
    /// </summary>
    protected override void Leap()
    {
        if (countLeap > 0)
        {
            CountLeap--;

            foreach (var panel in leapCountPannels)
            {
                if (panel.activeInHierarchy)
                {
                    panel.SetActive(false);
                    break;
                }
            }

            StartCoroutine(LeapCoroutine());
        }
    }
    private IEnumerator LeapCoroutine()
    {
        AudioManager.Manager.OnePlay(leapPlayer, volumeLeapPlayer);
        
        // Closing control stops flight and further leaps, and leapIsTrue halts the return to start
        // height until the climb ends.
        controlIsOpen = false;
        leapIsTrue = true;

        // Assumes 50 fixed steps per second: rangeLeap 5 over timeLeap 0.5 moves 0.2 per step for
        // about 25 steps.
        float rangeStep = rangeLeap / timeLeap / 50;
        
        float remainingDistance = rangeLeap;

        // Invulnerable without blinking for timeLeap, and extended by Invulneruble until
        // leapIsTrue clears.
        InvulnerubleStartCoroutine(timeLeap, false);

        while (true)
        {
            transform.Translate(Vector2.up * rangeStep);

            remainingDistance -= rangeStep;

            yield return new WaitForFixedUpdate();
            
            if(remainingDistance <= 0)
                break;
        }

        controlIsOpen = true;
        leapIsTrue = false;
    }
    
    protected override void Attack()
    {
        if (bulletLoaded >= 1)
        {
            bulletLoaded--;
            var bullet = Instantiate(bulletPrefab, transform.position + Vector3.forward, bulletPrefab.transform.rotation);

            bullet.GetComponent<BulletsController>().through = throughBullets;
            bullet.transform.localScale *= bulletsScale;

            AudioManager.Manager.OnePlay(shotPlayer, volumeShotPlayer);
        }
    }

    /// <summary>
    /// Needs two loaded bullets. It detaches the charged sphere, arms it, scales it from its
    /// charged 0.5 by bulletsScale, then starts charging the next sphere straight away.
    /// </summary>
    protected void Attack2()
    {
        if (bulletLoaded >= 2)
        {
            sphereBullet.transform.parent = null;
            sphereBullet.GetComponent<SphereBullets>().attack = true;
            sphereBullet.GetComponent<SphereBullets>().through = throughBullets;
            sphereBullet.transform.localScale *= bulletsScale;

            bulletLoaded -= 2;

            coroutineAttackMod2 = StartCoroutine(CoolDownAttackMode2());
        }
        
    }

    /// <summary>
    /// Destroys any sphere still charging before the base death handling.
    /// </summary>
    protected override void Dead()
    {
        if (sphereBullet != null)
            Destroy(sphereBullet);
        
        base.Dead();
    }

    /// <summary>
    /// Spawns the sphere unarmed at zero scale, then polls every 0.05 s. It appears at 0.25 once
    /// one bullet is loaded and reaches 0.5 when two are.
    /// </summary>
    private IEnumerator CoolDownAttackMode2()
    {
        sphereBullet = Instantiate(sphereBulletPtefab, gameObject.transform.position, sphereBulletPtefab.transform.rotation);
        sphereBullet.GetComponent<SphereBullets>().parentsTransform = GetComponent<Transform>();

        sphereBullet.transform.localScale = Vector3.zero;
        sphereBullet.GetComponent<SphereBullets>().attack = false;

        do
        {
            if (bulletLoaded == 1)
                sphereBullet.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);

            yield return new WaitForSeconds(0.05f);
        } while (bulletLoaded < 2);
        sphereBullet.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }
}
