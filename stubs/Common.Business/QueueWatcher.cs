// Stand-in for the host's queue watcher framework (Common.Business.Global.QueueWatcher) used by the
// auto-import plug-in 004. The host loads plug-ins (IPlugin), offers each configured Target to them
// (AreYou), asks for their workers (GetWorkers) and lets each worker run (IWorker.Work).
// AbstractDBWorker.Work walks the client folders below the worker's parent directory: a folder named by a
// number is a client; for each client it calls InitWork, takes the files with a supported extension from
// GetWorkDir and hands each file to the first work item that claims it (AreYou), then PreProcess, Process,
// PostProcess; at the end Finish of every item, FinishBatch and ExitWork.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Common.Business.Global.QueueWatcher.Workflow;

namespace Common.Business.Global.QueueWatcher.Workflow
{
    /// <summary>Content read from a work file; plug-ins derive their own.</summary>
    public class WorkflowFileContent { }
}

namespace Common.Business.Global.QueueWatcher
{
    /// <summary>A configured destination of the queue watcher: which plug-in serves it and for which system.</summary>
    public class Target
    {
        public string Plugin { get; set; } = "";
        public string System { get; set; } = "";
        public string Name { get; set; } = "";
        public override string ToString() => $"{Name}({Plugin}/{System})";
    }

    /// <summary>Command line of the host: DataPath and Id1 (given as DataPath=... Id1=...).</summary>
    public class CommandLineArguments
    {
        public static CommandLineArguments Instance { get; } = new CommandLineArguments();
        public string DataPath { get; set; } = "";
        public string Id1 { get; set; } = "";

        public void Parse(string[] args)
        {
            foreach (var a in args)
            {
                int i = a.IndexOf('=');
                if (i < 0) continue;
                string key = a.Substring(0, i).TrimStart('-', '/'), value = a.Substring(i + 1);
                if (key.Equals("DataPath", StringComparison.OrdinalIgnoreCase)) DataPath = value;
                else if (key.Equals("Id1", StringComparison.OrdinalIgnoreCase)) Id1 = value;
            }
        }
    }

    public interface IPlugin
    {
        string Description { get; }
        bool AreYou(Target target);
        IEnumerable<IWorker> GetWorkers();
        void CleanUpUploadedDir();
    }

    public interface IWorker
    {
        /// <summary>Runs one pass over the worker's folder.</summary>
        void Work();
    }

    /// <summary>A file handed to the work items.</summary>
    public class WorkFile
    {
        public WorkFile(FileInfo file, WorkflowFileContent content) { CurrentFile = file; Content = content; }
        public FileInfo CurrentFile { get; }
        public string CurrentFilePath => CurrentFile.FullName;
        public WorkflowFileContent Content { get; }
    }

    public interface IWorkItem
    {
        bool AreYou(WorkFile workFile);
        bool PreProcess(long clientNumber, bool officeClient);
        bool Process(long clientNumber, bool officeClient);
        bool PostProcess();
        bool Finish();
    }

    /// <summary>Lock shared by all workers around database access.</summary>
    public static class DBConnection
    {
        public static readonly object Mutex = new object();
    }

    public abstract class AbstractDBWorker : IWorker
    {
        private readonly string _parentDirectory;
        private readonly TraceSource _trace;

        protected AbstractDBWorker(string parentDirectory, Target target, TraceSource trace)
        {
            _parentDirectory = parentDirectory; Target = target; _trace = trace;
        }

        protected Target Target { get; }

        protected abstract bool InitWork(DirectoryInfo clientDir, long clientNumber, bool officeClient);
        protected abstract List<IWorkItem> CreateWorkItems();
        protected abstract DirectoryInfo GetWorkDir(DirectoryInfo clientDir, long clientNumber, bool officeClient);
        protected abstract HashSet<string> GetSupportedFileExtensions();
        protected abstract WorkflowFileContent ReadFileContent(string fileName);
        protected abstract void FinishBatch();
        protected abstract void ExitWork();

        /// <summary>One pass over every client folder (a folder named by the client number) of the parent directory.
        /// The stand-in knows no office clients: officeClient is always false.</summary>
        public void Work()
        {
            var parent = new DirectoryInfo(_parentDirectory);
            if (!parent.Exists) return;
            foreach (var clientDir in parent.GetDirectories().OrderBy(d => d.Name))
            {
                if (!long.TryParse(clientDir.Name, NumberStyles.None, CultureInfo.InvariantCulture, out long client)) continue;
                try { WorkClient(clientDir, client, false); }
                catch (Exception ex) { _trace?.TraceEvent(TraceEventType.Error, 0, $"{Target}: Mandant {client}: {ex}"); }
                finally { ExitWork(); }
            }
        }

        private void WorkClient(DirectoryInfo clientDir, long client, bool officeClient)
        {
            if (!InitWork(clientDir, client, officeClient)) return;
            var workDir = GetWorkDir(clientDir, client, officeClient);
            if (workDir == null || !workDir.Exists) return;
            var extensions = GetSupportedFileExtensions();
            var items = CreateWorkItems();
            try
            {
                foreach (var file in workDir.GetFiles().Where(f => extensions.Contains(f.Extension.ToLowerInvariant())).OrderBy(f => f.Name))
                {
                    var workFile = new WorkFile(file, ReadFileContent(file.FullName));
                    var item = items.FirstOrDefault(i => i.AreYou(workFile));
                    if (item == null) continue;
                    bool ok = item.PreProcess(client, officeClient) && item.Process(client, officeClient) && item.PostProcess();
                    _trace?.TraceEvent(ok ? TraceEventType.Information : TraceEventType.Warning, 0, $"{Target}: {file.Name}: {(ok ? "ok" : "failed")}");
                }
                foreach (var item in items) item.Finish();
                FinishBatch();
            }
            finally
            {
                foreach (var item in items.OfType<IDisposable>()) item.Dispose();
            }
        }
    }
}
