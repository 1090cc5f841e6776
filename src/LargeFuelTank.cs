/// <summary>
/// Each purchase raises the multiplier applied to the player's fuel capacity.
/// </summary>
public class LargeFuelTank : AbstractItems
{
    public LargeFuelTank() : base("LargeFuelTank")
    {
    }

    protected override void EffectAtBuy()
    {
        SaveProgressManager.MaxFuelCountModifier += increasBy;
    }
}
