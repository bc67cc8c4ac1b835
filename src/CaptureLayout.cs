/// <summary>
/// Declares no members; a variable of it defaults to zero.
/// </summary>
public enum CaptureLayout
{
}
