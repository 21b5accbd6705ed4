/*
 * Describes a queued system job as a job type plus its arguments, which are held as an XML string
 * so any serializable argument object can travel inside one SystemJobInfo. SetJobArgsData
 * serializes the arguments with Unicode encoding, and GetJobArgsData deserializes that string into
 * the type the caller names. Param and StringParamters give a simple key/value list usable as such
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using UAManagement.Serializer;
using System.Runtime.Serialization;

namespace Dralalio.UACommon.SystemActivity
{
	public class SystemJobInfo
	{
		private SystemJobTypes _SystemJobType;
		private string _SerializedJobArgsData = null;
	
		public SystemJobInfo()
		{
		}

		public SystemJobInfo(SystemJobTypes type)
		{
			_SystemJobType = type;
		}


		// props

		public SystemJobTypes SystemJobType
		{
			get
			{
				return _SystemJobType;
			}
			set
			{
				_SystemJobType = value;
			}
		}


		// methods
		public T GetJobArgsData<T>() where T : class
		{
            if (_SerializedJobArgsData == null) return null;
			return CXmlSerializer.DeserializeFromString<T>(_SerializedJobArgsData, Encoding.Unicode);
		}

        public void SetJobArgsData<T>(T jobArgsData) where T : class
		{
			// check attribute
			if( ! (jobArgsData is ISerializable) )
			{
				// The attribute is looked up on the declared type T, not on the runtime type, and
				// this check is skipped entirely when the object implements ISerializable.
				Type t = typeof(T);
				object[] custAttr = t.GetCustomAttributes(typeof(SerializableAttribute), true);
				if( custAttr.Length == 0 )
					throw new ArgumentException(jobArgsData.GetType().ToString() + " muss mit dem Attribut [Serializible] gekennzeichnet sein.");
			}

			if( ! CXmlSerializer.Serialise<T>(jobArgsData, out _SerializedJobArgsData, Encoding.Unicode) )
			{
				throw new Exception(CXmlSerializer.LastError);
			}
		}

		public string Serialize()
		{
			string xml;
			CXmlSerializer.Serialise<SystemJobInfo>(this, out xml, Encoding.Unicode);
			return xml;

		}

		// get/set

		public string SerializedJobArgsData
		{
			get
			{
				return _SerializedJobArgsData;
			}
			set
			{
				_SerializedJobArgsData = value;
			}
		}


	}

	public class Param<T>
	{
        public Param() { }
		public Param(string key, T value)
			:this()
		{
			this.Key = key;
			this.Value = value;
		}

		public string Key { get; set; }
		public T Value;
	}

    [Serializable]
	public class StringParamters : List<Param<string>>
	{
		/// <summary>
		/// Keys are not checked, so the same key can be added more than once.
		/// </summary>
		public void Add(string key, string value)
		{
			this.Add(new Param<string>(key, value));
		}
    }
}
