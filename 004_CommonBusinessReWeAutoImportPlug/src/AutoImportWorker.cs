/*
 * Queue-watcher worker that opens a Fibu/autoimport session for each client and hands .link files
 * to a single AutoImporter work item. InitWork first releases any earlier session through
 * ExitWork, then gets the fibu object and its autoimport object. GetWorkDir and CreateWorkItems
 * both rely on the _autoImport set there. The work directory is the autoimport's link-file
 * directory for the client, and the target system decides which one.
 */
using Dorrinex.Business.ReWe.Base;
using System.Collections.Generic;
using System.IO;
using Common.Business.Global.QueueWatcher;
using Common.Business.ReWe.AutoImport.Plugin.WorkItems;

namespace Common.Business.ReWe.AutoImport.Plugin
{
	internal class AutoImportWorker : AbstractDBWorker
	{
		private IFibu _fibu;
		private IAutoImport _autoImport;

		public AutoImportWorker(string parentDirectory, Target target) : base(parentDirectory, target, Static.Trace)

		{
		}

		protected override bool InitWork(DirectoryInfo clientDir, long clientNumber, bool officeClient)
		{
			if (_fibu != null || _autoImport != null)
			{
				ExitWork();
			}

			_fibu = FibuFactory.GetFibu();
			if (_fibu != null)
			{
				_autoImport = _fibu.GetAutoImport();
			}

			// Returns false when either the factory or GetAutoImport gives null, so no work runs
			// for that client.
			return _autoImport != null;
		}

		protected override List<IWorkItem> CreateWorkItems()
		{
			return new List<IWorkItem> { new AutoImporter(Target, _autoImport) };
		}

		protected override DirectoryInfo GetWorkDir(DirectoryInfo clientDir, long clientNumber, bool officeClient)
		{
			ImportArt importArt= Target.System.Equals("ErfassBuch") ? ImportArt.Bewegungsdaten : ImportArt.Stammdaten;
			string linkFileDir = "";
			// The directory query runs under DBConnection.Mutex so that it does not overlap other
			// code holding that lock.
			lock (DBConnection.Mutex)
			{
				linkFileDir = _autoImport.GetLinkFileDir((int) clientNumber, importArt);
			}

			var importDir = new DirectoryInfo(linkFileDir);
			return importDir;
		}

		protected override HashSet<string> GetSupportedFileExtensions()
		{
			return new HashSet<string> { ".link" };
		}

		protected override Common.Business.Global.QueueWatcher.Workflow.WorkflowFileContent ReadFileContent(string fileName)
		{
			return null;
		}

		protected override void FinishBatch()
		{
			
		}

		protected override void ExitWork()
		{
			if (_fibu != null || _autoImport != null)
			{
				_autoImport?.Dispose();
				_autoImport = null;
				_fibu?.Dispose();
				_fibu = null;
			}
		}

		
	}
}
