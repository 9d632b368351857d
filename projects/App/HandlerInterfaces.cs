/// <summary>
/// Contracts for a factory that creates handlers, and for handlers that report activity, return
/// state and reset.
/// </summary>
internal interface IHandlerFactory
{
    IHandler CreateHandler();
}

internal interface IHandler
{
    bool IsActive();
    object GetState();
    void Reset();
}

internal interface IRunnable
{
    void Run();
}
