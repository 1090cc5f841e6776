/// <summary>
/// Each purchase lowers the saved SpeedingGamePerSecondModifier by increasBy.
/// </summary>
public class PocketRetarders : AbstractItems
{
    public PocketRetarders() : base("PocketRetarders")
    {
    }

    protected override void EffectAtBuy()
    {
        SaveProgressManager.SpeedingGamePerSecondModifier -= increasBy;
    }
}
