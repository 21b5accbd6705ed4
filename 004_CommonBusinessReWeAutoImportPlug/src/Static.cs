/*
 * Shared tracing helpers for the plugin: one TraceSource named after the executing assembly, plus
 * one method per level. Each method writes a semicolon-separated record to the source and echoes a
 * short line to the console. A record holds the local timestamp, the level, the target's ToString,
 * the work file's current path, the calling method and the message. A null target or work file
 * leaves its field empty.
 */
using System;
using System.Diagnostics;
using Dorrinex.Diagnostics;
using Common.Business.Global.QueueWatcher;
using Common.Business.Global.QueueWatcher.Workflow;

namespace Common.Business.ReWe.AutoImport.Plugin
{
	internal static class Static
	{
		/// <summary>
		/// A static field, created once and used directly by AutoImportPlugin and AutoImportWorker.
		/// </summary>
		internal static Dorrinex.Diagnostics.TraceSource Trace = new Dorrinex.Diagnostics.TraceSource(
			System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);

		public static void TraceVerbose(string text, Target target, WorkFile workFile = null)
		{
			string func = GetCallingFunction();
			string destination = target?.ToString() ?? "";
			string filePath = workFile?.CurrentFilePath ?? "";

			// With a null target and no work file, the text after the timestamp has the form
			// ";Verbose;;;Type.Method;text", with the two middle fields empty.
			Trace.TraceEvent(TraceEventType.Verbose, 0, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss};Verbose;{destination};{filePath};{func};{text}");
			Console.WriteLine("Verbose: " + text);
		}

		public static void TraceInformation(string text, Target target, WorkFile workFile = null)
		{
			string func = GetCallingFunction();
			string destination = target?.ToString() ?? "";
			string filePath = workFile?.CurrentFilePath ?? "";

			Trace.TraceInformation($"{DateTime.Now:yyyy-MM-dd HH:mm:ss};Info;{destination};{filePath};{func};{text}");
			Console.WriteLine("Info: " + text);
		}

		public static void TraceWarning(string text, Target target, WorkFile workFile = null)
		{
			string func = GetCallingFunction();
			string destination = target?.ToString() ?? "";
			string filePath = workFile?.CurrentFilePath ?? "";

			Trace.TraceEvent(TraceEventType.Warning, 0, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss};Warning;{destination};{filePath};{func};{text}");
			Console.WriteLine("Warn: " + text);
		}

		public static void TraceError(string text, Target target, WorkFile workFile = null)
		{
			string func = GetCallingFunction();
			string destination = target?.ToString() ?? "";
			string filePath = workFile?.CurrentFilePath ?? "";

			Trace.TraceEvent(TraceEventType.Error, 0, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss};Error;{destination};{filePath};{func};{text}");
			Console.WriteLine("Error: " + text);
		}

		public static void TraceError(Exception e, Target target, WorkFile workFile = null)
		{
			string func = GetCallingFunction();
			string destination = target?.ToString() ?? "";
			string filePath = workFile?.CurrentFilePath ?? "";

			Trace.TraceEvent(TraceEventType.Error, 0, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss};Error;{destination};{filePath};{func};{e}");
			Console.WriteLine("Error: {0}", e);
		}

		private static string GetCallingFunction()
		{
			var stackTrace = new StackTrace(); // get call stack
			// Frame 0 is this method and frame 1 is the Trace* helper, so frame 2 is the code that
			// called the helper; GetFrame gives null when the stack is shallower, which yields "".
			var stackFrames = stackTrace.GetFrame(2);
			var method = stackFrames?.GetMethod();
			if (method != null)
			{
				return $"{method.DeclaringType}.{method.Name}";
			}
			return "";
		}
	}
}
