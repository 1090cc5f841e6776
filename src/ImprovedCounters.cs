/// <summary>
/// Each purchase raises the saved AddScorePerSecond by increasBy, truncated to an integer.
/// </summary>
public class ImprovedCounters : AbstractItems
{
    public ImprovedCounters() : base("ImprovedCounters")
    {
    }

    protected override void EffectAtBuy()
    {
        SaveProgressManager.AddScorePerSecond += (int)increasBy;
    }
}
