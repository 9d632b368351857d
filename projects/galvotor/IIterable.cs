/// <summary>
/// Hands out an IStepper that walks this object's elements one at a time.
/// </summary>
internal interface IIterable
{
    IStepper GetStepper();
}
