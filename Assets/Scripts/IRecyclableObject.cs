/// <summary>
/// Contract for pooled objects, which report whether they are in use and can be recycled or
/// activated.
/// </summary>
public interface IRecyclableObject
{
    bool IsInUse { get; }

    void Recycle();
    void Activate();
}
