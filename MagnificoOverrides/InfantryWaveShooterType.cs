/// <summary>
/// Enum with two shooter kinds for infantry waves: INFANTRY and MULTIGUN.
/// </summary>
public enum InfantryWaveShooterType
{
    INFANTRY,
    MULTIGUN
}
