/// <summary>
/// An empty View subclass that adds no members of its own.
/// </summary>
public class AppView : View
{
}
