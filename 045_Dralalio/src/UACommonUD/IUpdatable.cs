/*
 * One callback contract for reacting when a document is selected.
 */
namespace Dralalio.UACommonUD
{
  public interface IUpdatable
  {
    void OnDocumentSelected(object sender, DocumentSelectedEventArgs args);
  }
}
