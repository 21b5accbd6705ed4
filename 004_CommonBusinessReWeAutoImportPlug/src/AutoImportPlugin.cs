/*
 * Accepts queue-watcher targets whose plugin name is "autoimport" and builds one AutoImportWorker
 * for each accepted target. AreYou must run for each target before GetWorkers, because GetWorkers
 * only iterates over the targets that AreYou stored.
 */
using Common.Business.Global.QueueWatcher;
using System.Collections.Generic;
using System.IO;

namespace Common.Business.ReWe.AutoImport.Plugin
{
	public class AutoImportPlugin : IPlugin
	{
		public List<Target> Targets { get; private set; }

		public string Description => "Rechnungswesen - Automatischer Import";

		public AutoImportPlugin()
		{
			Targets = new List<Target>();

			Static.Trace?.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "----------------------------- Load AutoImport PlugIn -----------------------------------------------------------------------");

			Static.TraceWarning("AutoImportPlugin geladen", null);
		}

		public bool AreYou(Target target)
		{
			// The plugin name is lowercased before comparing, so "AutoImport" and "AUTOIMPORT"
			// both match; a null Plugin would throw here.
			if (target.Plugin.ToLower() == "autoimport")
			{
				Targets.Add(target);
				return true;
			}
			return false;
		}

		/// <summary>
		/// method returns one worker for each registered target
		/// </summary>
		public IEnumerable<IWorker> GetWorkers()
		{
			var workers = new List<IWorker>();

            foreach (var target in Targets)
            {

				// Every worker gets the same watch folder, built from DataPath and Id1, whatever
				// its target is.
				string watchFolder = Path.Combine(CommandLineArguments.Instance.DataPath, @"OfficeProfile\6\0\" + CommandLineArguments.Instance.Id1 + @"\AutoImport");

                workers.Add(new AutoImportWorker(watchFolder, target));

            }
            return workers;
		}

		public void CleanUpUploadedDir()
		{

		}
	}
}
