/*
 * Describes a workflow data template by its name, description and XAML text, plus the list of
 * WorkflowDataField entries it owns, which serialization sees as an array.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ApproveService
{
    public class WorkflowDataTemplate
    {
        private string _guid;
        private string _sName = string.Empty;
        private string _sDescription = string.Empty;
        private string _sXAML = string.Empty;
        private List<WorkflowDataField> _fields;
        private bool _bFieldsLoaded;
        private bool _bIsUsedByWorkflow;

        [DataMember]
        public string Guid { 
            get { return _guid; }
            set { _guid = value; }
        }

        public WorkflowDataTemplate()
        {
            _fields = new List<WorkflowDataField>();
        }

        [DataMember]
        public string Name {
            get { return _sName; }
            set { _sName = value; }
        }

        [DataMember]
        public string Description {
            get { return _sDescription; }
            set { _sDescription = value; }
        }

        [DataMember]
        public string XAML {
            get { return _sXAML; }
            set { _sXAML = value; }
        }

        [DataMember]
        public WorkflowDataField[] DataFields {
            // ToArray hands out a new array each time, so changing that array does not change the
            // template's list.
            get { return _fields.ToArray(); }
            // Assignment appends instead of replacing: setting arrays of 3 and then 2 fields
            // leaves 5, duplicates included, and a null array makes AddRange throw.
            set { _fields.AddRange(value); }
        }

		/// <summary>
		/// Carries no DataMember attribute, unlike the other properties.
		/// </summary>
		public bool FieldsLoaded {
            get { return _bFieldsLoaded; }
            set { _bFieldsLoaded = value; }
        }

        [DataMember]
        public bool IsUsedByWorkflow {
            get { return _bIsUsedByWorkflow; }
            set { _bIsUsedByWorkflow = value; }
        }

    }
}
