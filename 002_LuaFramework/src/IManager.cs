/// <summary>
/// Marks a framework manager.
/// </summary>
public interface IManager
{
}
