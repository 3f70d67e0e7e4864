/// <summary>
/// Marks a class as set up at start-up (JellySingleton components).
/// </summary>
public interface IInitializable
{
}
