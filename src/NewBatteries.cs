/// <summary>
/// Each purchase lowers the bullet cooldown multiplier, so bullets reload faster.
/// </summary>
public class NewBatteries : AbstractItems
{
    public NewBatteries() : base("NewBatteries")
    {
    }

    protected override void EffectAtBuy()
    {
        SaveProgressManager.CooldownBulletsModifier -= increasBy;
    }
}
