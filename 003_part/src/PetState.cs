/// <summary>
/// A pet's stage as the logs report it: collected (egg unlocked), hatching, hatched, grown up.
/// </summary>
public enum PetState
{
    Unlock = 1,
    Growing = 2,
    Hatched = 3,
    Maturity = 4,
}
