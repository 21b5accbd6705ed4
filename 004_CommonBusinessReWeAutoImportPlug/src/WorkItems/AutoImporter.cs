/*
 * Work item that runs the accounting autoimport for a .link file. AreYou accepts .link files
 * whatever their case and remembers the file. PreProcess checks that the file still exists,
 * Process starts the import unless error files exist, and PostProcess adds the file to an internal
 * list. _currentWorkFile carries the file between these calls, so AreYou must come first.
 */
using System;
using Common.Business.Global.QueueWatcher;
using Common.Business.Global.QueueWatcher.Workflow;
using System.Collections.Generic;
using System.IO;
using Dorrinex.Business.ReWe.Base;

namespace Common.Business.ReWe.AutoImport.Plugin.WorkItems
{
	/// <summary>
	/// Regelt den Autoimport
	/// </summary>
	internal class AutoImporter : IWorkItem, IDisposable
	{
		private WorkFile _currentWorkFile = null;

		private readonly Target _target;

		private IAutoImport _autoImport;

		private List<WorkFile> _workFiles = new List<WorkFile>();

		public AutoImporter(Target target, IAutoImport autoImport)
		{
			this._target = target;
			this._autoImport = autoImport;
		}

		public bool AreYou(WorkFile workFile)
		{
			if (workFile.CurrentFile.Extension.Equals(".link", StringComparison.InvariantCultureIgnoreCase))
			{
				_currentWorkFile = workFile;
				return true;
			}

			return false;
		}
		
		public void Dispose()
		{
			
			_workFiles?.Clear();
			_workFiles = null;
			_autoImport = null;
		}
		
		public bool PreProcess(long clientNumber, bool officeClient)
		{
			// file exists?
			if (_currentWorkFile == null || !File.Exists(_currentWorkFile.CurrentFilePath))
				return false;
			return true;
		}

		public bool Process(long clientNumber, bool officeClient)
		{
			if (_currentWorkFile == null)
				return false;
			
			bool result = false;
			// "ErfassBuch" maps to Bewegungsdaten and anything else to Stammdaten, the same choice
			// the worker makes for the link-file directory.
			var importArt= _target.System.Equals("ErfassBuch") ? ImportArt.Bewegungsdaten : ImportArt.Stammdaten;

			if (_autoImport != null)
			{
				//AutoImport darf nur gestartet werden, wenn es keine error-Dateien gibt
				if (!_autoImport.ExistAnyErrFile((int) clientNumber, importArt))
				{
					Static.TraceVerbose("--" + _currentWorkFile.CurrentFile?.Name, _target, _currentWorkFile);
					Static.TraceWarning("-- Start AutoImport", _target, _currentWorkFile);

					Exception threadException = null;
					// The import runs on its own STA thread, and Join waits for it to finish; an
					// exception from that thread is captured and thrown again here on the caller's
					// thread.
					var staThread = new System.Threading.Thread(() =>
					{
						try
						{
							// Success means StarteAutoImport returned 0; any other return value
							// leaves result false.
							result = _autoImport.StarteAutoImport((int) clientNumber, _currentWorkFile.CurrentFilePath,importArt) == 0;
						}
						catch (Exception e)
						{
							threadException = e;
						}
					});

					staThread.SetApartmentState(System.Threading.ApartmentState.STA);
					staThread.Start();
					staThread.Join();

					if (threadException != null)
						throw threadException;

					Static.TraceWarning($"-- End Autoimport with result={result}", _target);
				}
				else
				{
					Static.TraceInformation($"At least one error file exists for client={clientNumber} and target={importArt}", _target);
					// Existing error files are only logged, and the call counts as success, so the
					// file is treated as processed without importing.
					result = true;
				}
			}

			return result;
		}
	
		
		public bool PostProcess()
		{
			_workFiles.Add(_currentWorkFile);
			return true;
		}

		public bool Finish()
		{
			Static.TraceInformation(GetType().Name + " finished", _target);
			return true;
		}
	}
}
