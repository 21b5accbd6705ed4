using ApproveService.Workflow;
using static UAManagement.WorkflowManagment.WFPflichtfeldInfos;


namespace ApproveService
{
	/// <summary>
	/// Holds one data template together with its workflows and mandatory fields as a single export
	/// unit.
	/// </summary>
	public class TemplateContainer
	{
		/// <summary>
		/// DataTemplate des Workflows.
		/// </summary>
		public WorkflowDataTemplate DataTemplate { get; set; }
		/// <summary>
		/// Array von WorkflowContainer(Kontainer von allen Templates aus einem Workflow).
		/// </summary>
		public WorkflowContainer[] Workflows { get; set; }
		/// <summary>
		/// Pflichtfelder von dem Template.
		/// </summary>
		public WFPflichtFeldInfo[] PflichtFelder { get; set; }
	}

	/// <summary>
	/// Holds one workflow template and the groups allowed to see or delete it.
	/// </summary>
	public class WorkflowContainer
	{
		/// <summary>
		/// Allgemeine Informationen von dem Template.
		/// </summary>
		public Dralalio.WFPoolItemInfo PoolItemInfo { get; set; }
		/// <summary>
		/// Informationen wer das Recht hat das Template anzuzeigen/löschen.
		/// </summary>
		public GroupInfos[] Groups { get; set; }
	}

	public class GroupInfos
	{
		/// <summary>
		/// Enthält Gruppenname.
		/// </summary>
		public string Name;

		/// <summary>
		/// Enthält Gruppenbeschreibung.
		/// </summary>
		public string Description;	
	}
}
