/// <summary>
/// Each purchase raises the bullet scale multiplier, so fired bullets grow larger.
/// </summary>
public class ThickenedGun : AbstractItems
{
    public ThickenedGun() : base("ThickenedGun")
    {
    }

    protected override void EffectAtBuy()
    {
        SaveProgressManager.BulletsScaleModifier += increasBy;
    }
}
