/// <summary>
/// Each purchase raises the saved starting-health bonus by increasBy, truncated to an integer.
/// </summary>
public class BagOfLives : AbstractItems
{
    public BagOfLives() : base("BagOfLives")
    {
    }

    protected override void EffectAtBuy()
    {
        SaveProgressManager.AddHealthStart += (int)increasBy;
    }
}
