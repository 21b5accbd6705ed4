/*
 * Holds one field of a workflow data template as a plain property bag. Each public property reads
 * and writes its own backing field directly, with no validation, conversion or cross-field checks,
 * and each is marked as a data member for serialization. Instances travel inside the DataFields
 * array of WorkflowDataTemplate.
 */
using System;
using System.Runtime.Serialization;
using Types;
using UAManagement.Helpers;

namespace ApproveService
{
    public class WorkflowDataField
    {
        private string _sName = string.Empty;
        private string _sArcField = string.Empty;
        /// <summary>
        /// Guid, TemplateGuid and Typ have no initializer, so they read as null until set, unlike
        /// the string fields that start empty.
        /// </summary>
        private string _guid;
        private string _templateGuid;
        private string _typ;
        /// <summary>
        /// New fields start as Versteckt, like CWFDataField; Typ is a separate string and is not kept in step with
        /// this enum by the shown code.
        /// </summary>
        private Types.CWFDataField.FieldTypes _FieldTypesEnum = Types.CWFDataField.FieldTypes.Versteckt;
        private string _sFieldLabel = string.Empty;
        /// <summary>
        /// New fields start with enumMaskenElemente.F as their field kind.
        /// </summary>
        private enumMaskenElemente _nFieldArt = enumMaskenElemente.F;
        /// <summary>
        /// Both flags default to false until a caller sets them.
        /// </summary>
        private bool _bHasAppendedField;
        private bool _bHasPflichtFeld;
        private string _sAlias = string.Empty;

        [DataMember]
        public string Guid {    
			get 
			{ 
				return _guid; 
			}                

			set 
			{ 
				_guid = value; 
				
			} 
		}

        [DataMember]
        public string TemplateGuid {
			get 
			{ 
				return _templateGuid; 
			}                
			
			set 
			{ 
				_templateGuid = value; 
				
			} 
        }

        [DataMember]
        public string Name {
			get 
			{ 
				return _sName; 
			}                
			
			set 
			{ 
				// Setters store any value as given, so assigning null replaces the empty-string
				// default and later readers get null.
				_sName = value; 
				
			} 
		}

        [DataMember]
        public string ArcField {
			get 
			{ 
				return _sArcField; 
			}                
			
			set 
			{ 
				_sArcField = value; 
				
			} 
		}

        [DataMember]
		public string Typ {
			get 
			{ 
				return _typ; 
			}                
			
			// Typ is written independently of FieldTypesEnum, so setting one leaves the other
			// unchanged.
			set 
			{ 
				_typ = value; 
				
			} 
		}

        [DataMember]
        public Types.CWFDataField.FieldTypes FieldTypesEnum {
			get 
			{ 
				return _FieldTypesEnum; 
			}                
			
			set 
			{ 
				_FieldTypesEnum = value; 
				
			} 
		}

        [DataMember]
        public string FieldLabel {
			get 
			{ 
				return _sFieldLabel; 
			}                
			
			set 
			{ 
				_sFieldLabel = value; 
				
			} 
		}

        [DataMember]
        public enumMaskenElemente FieldArt {
			get 
			{ 
				return _nFieldArt; 
			}                
			
			set 
			{ 
				_nFieldArt = value; 
				
			} 
		}

        [DataMember]
        public bool HasAppendedField {
			get 
			{ 
				return _bHasAppendedField; 
			}                
			
			set 
			{ 
				_bHasAppendedField = value; 
				
			} 
		}

        [DataMember]
        public bool HasPflichtFeld {   
			get 
			{ 
				return _bHasPflichtFeld; 
			}                
			
			set 
			{ 
				_bHasPflichtFeld = value; 
				
			} 
		}

        [DataMember]
        public string Alias {    
			get 
			{ 
				return _sAlias; 
			}                
			
			set 
			{ 
				_sAlias = value; 
				
			} 
		}



    }
}
