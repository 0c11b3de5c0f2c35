/// <summary>
/// Reset-for-reuse contract of pooled records (GamePool keeps them in queues): Dispose clears the
/// fields so the object can be handed out again. Not System.IDisposable.
/// </summary>
public interface IDispose
{
    void Dispose();
}
