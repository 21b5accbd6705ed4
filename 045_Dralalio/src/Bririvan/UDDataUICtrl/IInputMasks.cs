/*
 * Contracts for input masks: IUDInputMask takes document create, modify and delete notifications
 * plus document state changes through methods shaped like event handlers, and raises its own
 * DocStateChanged event.
 */
using System;

using Dralalio.Common;
using Dralalio.UACommonUD;

namespace Dralalio.Bririvan.UDDataUICtrl
{
  public interface IUDInputMask : IUpdatable
  {
    void OnDocCreated(object sender, DocChangedEventArgs args);
    void OnDocModified(object sender, DocChangedEventArgs args);
    void OnDocDeleted(object sender, DocChangedEventArgs args);

    void OnDocStateChanged(object sender, DocStateChangedEventArgs e);
    /// <summary>
    /// Gives the state for a single document, looked up by its UID string.
    /// </summary>
    DocState GetDocState(string docUID);

    event EventHandler<DocStateChangedEventArgs> DocStateChanged;


  }

  public interface ICancebleInputMask
  {
    bool CanCancel();
  }
}
