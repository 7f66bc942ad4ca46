namespace Editor.Domain.Common
{
    /// <summary>
    /// The negative words of plans or groups: the NegativeWord and ExactNegativeWord columns.
    /// A list left null is not changed.
    /// </summary>
    public class NegativeWordModel
    {
        public string NegativeWord { get; set; }

        public string ExactNegativeWord { get; set; }
    }

    /// <summary>The price ratio of groups (the group's Ratio column).</summary>
    public class PriceRatioEditModel
    {
        public double Ratio { get; set; }
    }
}
