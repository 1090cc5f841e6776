/*
 * Camicadse1 variant that spins a child sprite, with both spin speeds scaled by the random factor,
 * and aims its dash at the player.
 */
using UnityEngine;

public class Camicadse2 : Camicadse1
{
    [SerializeField]GameObject sprite;
    [SerializeField] float rotateSpeedStart;
    [SerializeField] float rotateSpeedDash;
    float rotateSpeed;

    void Start()
    {
        StartSettings();
    }

    protected override void Movement()
    {
        base.Movement();
        sprite.transform.Rotate(Vector3.forward * rotateSpeed);
        
    }

    protected override void StartSettings()
    {
        base.StartSettings();
        rotateSpeedDash *= randomFactor;
        rotateSpeedStart *= randomFactor;
        rotateSpeed = rotateSpeedStart;
    }

    protected override void SettingsBeforeDash()
    {
        speed = speedDash;
        rotateSpeed = rotateSpeedDash;
        transform.rotation = Quaternion.Euler(0, 0, 180);
        // This vector points from the player to the obstacle, but Translate applies it in local
        // space under the 180-degree rotation, which flips it. The obstacle therefore heads toward
        // where the player stood when the dash began.
        vectorMove = (transform.position - AbstractPlayers.Player.transform.position).normalized;
    }

    public override SpriteRenderer ReturnSpriteRenderer()
    {
        return sprite.GetComponent<SpriteRenderer>();
    }
}
