/*
 * Empty subclass of WorkflowFileContent that adds no members or behavior.
 */
using Common.Business.Global.QueueWatcher.Workflow;

namespace Common.Business.ReWe.AutoImport.Plugin
{
	internal class AutoImportFileContent : WorkflowFileContent
	{
	}
}
