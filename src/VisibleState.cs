/// <summary>
/// Three ordered visibility levels: Invisible is zero, Visible is two.
/// </summary>
public enum VisibleState
{
    Invisible = 0,
    Half_Visible,
    Visible
}
