/// <summary>
/// Two-member enum, KEEP then NOKEEP, so KEEP is the default zero.
/// </summary>
enum KeepHandStateH
{
    KEEP,
    NOKEEP
}
