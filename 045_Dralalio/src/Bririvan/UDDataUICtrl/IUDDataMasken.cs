/*
 * Adds a dirty flag, a stack-change hook and a fixed-value setter to input masks, and a separate
 * contract for switching masks by name.
 */
using System;

using Dralalio.Common;
using Dralalio.UACommonUD;
using UAManagement.Capture;

namespace Dralalio.Bririvan.UDDataUICtrl
{
  /// <summary>
  /// Combines IUDInputMask and ICancebleInputMask, so an implementer must also handle document
  /// notifications and CanCancel.
  /// </summary>
  public interface IUDInputMaskExt : IUDInputMask, ICancebleInputMask
  {
    bool DirtyFlag { get; }

    void OnAktivStackChanged(object sender, StapelInfo newSteckInfo);
    void SetFixedAro(String sFixedARO);
  }

  /// <summary>
  /// Interface zum Wechseln der Eingabemaske
  /// </summary>
  public interface IUDDynamicInputMask
  {
    bool SetNewMask(string sMaskName);
  }
}
