namespace Editor.Domain.CommEnum
{
    /// <summary>How a plan shows its ideas (the plan's ShowProb column).</summary>
    public enum EShowProb
    {
        Optimize = 0,
        Rotate = 1,
    }

    /// <summary>The device system a group's ads are shown on (the group's AdPlatformOs column).</summary>
    public enum EAdPlatformOS
    {
        All = 0,
        Ios = 1,
        Android = 2,
    }

    /// <summary>How a keyword matches the search words (the keyword's MatchType column).</summary>
    public enum EMatchType
    {
        Exact = 0,
        Phrase = 1,
        Broad = 2,
    }
}
