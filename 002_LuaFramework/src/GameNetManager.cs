/// <summary>
/// A manager that adds no members to what Manager gives it.
/// </summary>
public class GameNetManager : Manager
{
}
