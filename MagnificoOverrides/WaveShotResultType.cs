/// <summary>
/// Enum with two outcomes of a wave shot: SUCCESS or BLOCKED.
/// </summary>
public enum WaveShotResultType
{
    SUCCESS,
    BLOCKED
}
