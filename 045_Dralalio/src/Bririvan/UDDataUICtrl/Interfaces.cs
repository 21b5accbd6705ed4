/*
 * Small contracts that an input mask can implement one at a time: events for index changes, more
 * search results, learning triggers, jumps and account number selection, the ExternFibu and
 * StapelManager properties that can be read and set, and a selection callback.
 */
using System;

using Dralalio.Common;
using Dralalio.UACommonUD;

namespace Dralalio.Bririvan.UDDataUICtrl
{
  /// <summary>
  /// Alle Indexfelder einer IdxMaske haben dieses Event.
  /// </summary>
  public interface IIndexChanged
  {
    event EventHandler<DocumentIndexChangedEventArgs> IndexChanged;
  }

  /// <summary>
  /// Besitzt die IdxMaske weitere zu durchsuchende Datensaetze
  /// </summary>
  public interface ISearchNextVisible
  {
    event EventHandler<SearchNextVisibleEventArgs> SearchNextVisible;
  }

  public interface IExternFibuProperty
  {
    /// <summary>
    /// Has a setter, so code outside the mask can assign the IExternFibu instance.
    /// </summary>
    Dralalio.UACommonUD.IExternFibu ExternFibu { get; set; }
  }

  public interface IStackManagerProperty
  {
    Dralalio.UACommonUD.CStackManager StapelManager { get; set; }
  }

  public interface IKI_Trigger
  {
    event EventHandler<KI_TriggerEventArgs> KI_Learn;
  }

  public interface IUDInputMaskRP_Jump
  {
    /// <summary>
    /// Uses plain EventArgs, so subscribers get no data beyond the sender.
    /// </summary>
    event EventHandler<EventArgs> DoJumpToRP;
  }

  public interface IPersonenKontenNrSelected
  {
    event EventHandler<PersonenKontenNrSelectedEventArgs> PersonenKontenNrSelected;
  }

  public interface IGeneralInputMaskSelected
  {
    void OnGeneralSected();
  }
}
