/// <summary>
/// A message has a fixed Name and a Body and Type that can be replaced.
/// </summary>
public interface IMessage
{
    string Name { get; }

    object Body { get; set; }

    string Type { get; set; }
}
