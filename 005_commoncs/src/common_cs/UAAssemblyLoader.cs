using System;
using System.Reflection;

namespace common_cs
{
	/// <summary>
	/// Holds one assembly at a time; every Load, LoadFile or LoadAndCreate call replaces it, and
	/// the CreateInstanceOf methods search whichever was loaded last.
	/// </summary>
	public class UAAssemblyLoader
	{
		// der geladene, referenziert Assembly
		private Assembly _LoadedAssembly;

		/// <summary>
		/// the loaded assembly
		/// </summary>
		public Assembly LoadedAssembly
		{
			get { return _LoadedAssembly; }
		}


		/// <summary>
		/// Constructor
		/// </summary>
		public UAAssemblyLoader()
		{
		}

		/// <summary>
		/// providing the full path and filename for the external app
		/// </summary>
		/// <param name="sFullPath">full path</param>
		/// <returns>true, if we got a valid assembly</returns>
		public bool LoadFile(string sFullPath)
		{
			// Assembly.LoadFile needs an absolute path and throws on a bad path or bad image
			// instead of returning null, so callers see exceptions here, unlike Load.
			Assembly Dummy = System.Reflection.Assembly.LoadFile(sFullPath);
			bool bReturn = (bool)(Dummy != null);
			_LoadedAssembly = Dummy;

			return bReturn;

		}


		/// <summary>
		/// returns the version of the loaded assembly
		/// </summary>
		public System.Version GetVersion()
		{
			// Throws NullReferenceException if nothing has been loaded yet.
			return _LoadedAssembly.GetName().Version;
		}



		/// <summary>
		/// returns an instance of assemblydescription attribute
		/// </summary>
		public AssemblyDescriptionAttribute GetDescription()
		{
			// Returns null when the assembly carries no description attribute.
			if (Attribute.IsDefined(_LoadedAssembly, typeof(AssemblyDescriptionAttribute)))
			{
				AssemblyDescriptionAttribute Desc = (AssemblyDescriptionAttribute)
														  Attribute.GetCustomAttribute(_LoadedAssembly, typeof(AssemblyDescriptionAttribute));
				if (Desc != null)
					return Desc;
			}
			return null;
		}


		/// <summary>
		/// loads an assembly with the given name
		/// </summary>
		/// <param name="LoadedAssemblyName">full name or part of the full name of the aassembly ie. mscorlib</param>
		/// <param name="PartialName">indicates if the given name is partial or ful qualified</param>
		/// <returns>true on success, else false</returns>
		public bool Load(string LoadedAssemblyName, bool PartialName)
		{
			// Any load failure is swallowed and reported as false; PartialName is not used, so the
			// name is passed to Assembly.Load as given.
			try
			{
				_LoadedAssembly = System.Reflection.Assembly.Load(LoadedAssemblyName);
				if (LoadedAssembly != null)
					return true;
			}
			catch { }
			return false;
		}

		/// <summary>
		/// provides an instance of the given type within the loaded assembly, or null
		/// when no matching type was found or the type cannot be instantiated
		/// </summary>
		/// <param name="LoadedAssemblyName">the name of the loaded assembly</param>
		/// <param name="_type">the full qualified class name to load from the assembly</param>
		/// <param name="PartialName">indicator if the assemblyname is a partiel one</param>
		public object LoadAndCreateInstanceOf(string LoadedAssemblyName, string _type, bool PartialName)
		{
			// Returns null both when the type is absent and when loading, type enumeration or
			// construction throws, so callers cannot tell these apart.
			try
			{
				_LoadedAssembly = System.Reflection.Assembly.Load(LoadedAssemblyName);
				foreach (System.Type t in LoadedAssembly.GetTypes())
				{
					// Matches on the exact, case-sensitive full name, e.g. "Namespace.Type", not
					// the short class name.
					if (t.FullName.Equals(_type.ToString()))
					{
						// Needs a public parameterless constructor; otherwise the exception is
						// caught and null is returned.
						object o = Activator.CreateInstance(t);
						if (o != null)
							return o;
					}
				}
			}
			catch { }

			return null;
		}

		/// <summary>
		/// Params picks the constructor by argument types; on failure the exception text goes to
		/// the console and null is returned.
		/// </summary>
		public object LoadAndCreateInstanceOfWithParams(string LoadedAssemblyName, string _type, bool PartialName, object[] Params)
		{
			Console.WriteLine(LoadedAssemblyName);
			try
			{
				_LoadedAssembly = System.Reflection.Assembly.Load(LoadedAssemblyName);
				foreach (System.Type t in LoadedAssembly.GetTypes())
				{
					if (t.FullName == _type)
					{
						object o = Activator.CreateInstance(t, Params);
						if (o != null)
						{
							/* serves only debugging purpose */
							PropertiesToConsole();
							return o;
						}
					}

				}
			}
			catch (Exception ee)
			{
				Console.WriteLine(ee.ToString());
			}

			return null;
		}
		/// <summary>
		/// creates an instance of the given type, when no type matched _type,
		/// null will be returned
		/// </summary>
		/// <param name="_type">_type to retrieve from assembly</param>
		/// <returns>instance of _type</returns>
		public object CreateInstanceOf(Type _type)
		{
			object O = null;
			try
			{
				// Searches the last loaded assembly; with none loaded the NullReferenceException
				// is caught and null is returned.
				foreach (System.Type t in LoadedAssembly.GetTypes())
				{
					if (t == _type)
					{
						O = Activator.CreateInstance(t);
						if (O != null)
						{
							/* serves only debugging purpose */
							PropertiesToConsole();
							return O;
						}
					}
				}
			}
			catch { }

			return null;
		}

		/// <summary>
		/// creates an instance of the given type, when no type matched _type,
		/// null will be returned
		/// </summary>
		/// <param name="_type">full qualified name of _type to retrieve from assembly ie: namespace.type</param>
		/// <returns>instance of the given type</returns>
		public object CreateInstanceOf(string _type)
		{
			object O = null;
			try
			{
				foreach (System.Type t in LoadedAssembly.GetTypes())
				{
					if (t.FullName == _type)
					{
						O = Activator.CreateInstance(t);
						if (O != null)
						{
							//serves only debugging purpose 
							PropertiesToConsole();
							return O;
						}
					}
				}
			}
			catch { }

			return null;
		}

		/// <summary>
		/// Console output only; reads LoadedAssembly, so it must run after a successful load.
		/// </summary>
		private void PropertiesToConsole()
		{
			Console.WriteLine("Full Name: {0}", LoadedAssembly.FullName);
			Console.WriteLine("Location: {0}", LoadedAssembly.Location);
			Console.WriteLine("Code Base: {0}", LoadedAssembly.CodeBase);
			Console.WriteLine("Escaped Code Base: {0}", LoadedAssembly.EscapedCodeBase);
			Console.WriteLine("Loaded from GAC: {0}", LoadedAssembly.GlobalAssemblyCache);
		}
	}
}
