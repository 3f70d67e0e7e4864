/// <summary>
/// Generic contract for a type that returns a copy of itself as T.
/// </summary>
public interface ICloneable<T>
{
    T Clone();
}
