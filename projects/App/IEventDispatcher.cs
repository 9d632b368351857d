using System;

/// <summary>
/// Routes delegates, events, incoming messages and startup notices to where each one is handled.
/// </summary>
public interface IEventDispatcher
{
    object Dispatch ( Delegate method );
    void Dispatch ( object sender , galvotor.Library.ApplicationStarter.Objects.Messages.MessageContract message );
    void Dispatch ( object sender , System.EventArgs e );
    void Dispatch ( object sender , galvotor.Library.BaseObjects.StartedEventArgs e );
    /// <summary>
    /// Where and how the dispatcher's window is shown, handed on to the started product.
    /// </summary>
    galvotor.Library.UI.Style.FormAppearance.FormAppearanceParameters GetFormAppearanceParameters ( );
}
