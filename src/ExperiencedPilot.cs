/// <summary>
/// Each purchase lowers the leap cooldown multiplier, so leaps recharge sooner.
/// </summary>
public class ExperiencedPilot : AbstractItems
{
    public ExperiencedPilot() : base("ExperiencedPilot")
    {
    }

    protected override void EffectAtBuy()
    {
        SaveProgressManager.CooldownLeapsModifier -= increasBy;
    }
}
