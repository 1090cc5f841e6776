/// <summary>
/// Each purchase lowers the regeneration interval multiplier, so health regenerates more often.
/// </summary>
public class ExperiencedMechanic : AbstractItems
{
    public ExperiencedMechanic() : base("ExperiencedMechanic")
    {
    }

    protected override void EffectAtBuy()
    {
        SaveProgressManager.TimeLifeRegenerationModifier -= increasBy;
    }
}
