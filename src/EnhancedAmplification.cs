/// <summary>
/// Each purchase raises the saved TimeEffectsModifier by increasBy.
/// </summary>
public class EnhancedAmplification : AbstractItems
{
    public EnhancedAmplification() : base("EnhancedAmplification")
    {
    }

    protected override void EffectAtBuy()
    {
        SaveProgressManager.TimeEffectsModifier += increasBy;
    }
}
