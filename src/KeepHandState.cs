/*
 * Two-member state enum: KEEP or NOKEEP, with KEEP at zero.
 */
#region 
enum KeepHandState
{
    KEEP,
    NOKEEP
}
#endregion
