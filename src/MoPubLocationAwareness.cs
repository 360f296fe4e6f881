/// <summary>
/// Location awareness levels with explicit codes: truncated, disabled or normal.
/// </summary>
public enum MoPubLocationAwareness
{
    TRUNCATED = 0,
    DISABLED = 1,
    NORMAL = 2
}
