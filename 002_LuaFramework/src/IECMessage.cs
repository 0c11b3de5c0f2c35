/// <summary>
/// Marker of the payload records sent over the EC message bus.
/// </summary>
public interface IECMessage
{
}
