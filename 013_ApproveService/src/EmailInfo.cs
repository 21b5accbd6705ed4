using System.ServiceModel;
using UAManagement.Helpers;

namespace ApproveService
{
	/// <summary>
	/// Enthält Informationen über die Eigenschaften der Benachrichtigung des Workflows.
	/// </summary>
	public class EmailInfo
	{
		/// <summary>
		/// SenderInfo
		/// </summary>
		public string From;
		/// <summary>
		/// WorkflowEmpfänger
		/// </summary>
		public string To;
		/// <summary>
		/// Enthält ob es sich um einen Gruppen-/Benutzerempfänger oder Mailadresse handelt
		/// </summary>
		public ReceiverType ReceiverTyp;
		/// <summary>
		/// Enthält ob es sich um einen Gruppen-/Benutzerempfänger oder Mailadresse handelt
		/// </summary>
		public ReceiverType ReceiverTypFrom;
		/// <summary>
		/// Legt fest, ob die Benachrichtigung über den Serverclient versendet wurde.
		/// </summary>
		public bool EnableStandardSMTP;
		/// <summary>
		/// Legt fest, ob ein weiter Benutzer mit ausreichende Rechte, die Möglichkeit bekommt, den Workflow weiter zu bearbeiten.
		/// </summary>
		public bool MustEditing;
	}
}
