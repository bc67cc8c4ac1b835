/// <summary>
/// An empty enum, with no named values but the zero default.
/// </summary>
public enum ContainerFormat
{
}
