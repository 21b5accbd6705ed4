/*
 * Holds the classifier options shown in a property grid: whether learning runs during archiving,
 * and a single confidence level. The confidence level drives a set of derived tuning values:
 * minimum learned instance count, minimum support threshold, next-best mode, T-condition use and
 * a-priori inclusion. Apart from the MinInstanceCount setter, assigning ClassifyConfidence is the
 * only way those values change, and the other derived values are read-only. Both constructors run
 * Initialize, so every instance starts at NORMAL with its derived values already filled in.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using common_cs.AppSettings;
using Dralalio.Context;

namespace common_cs.Classification
{
    public class CClassifierSettings : CPropertiesViewBuilder
    {
        #region private

        /// <summary>
        /// The property is hidden from the grid and excluded from XML, so unless code sets it,
        /// every instance uses Odds.
        /// </summary>
        private Classifier.EstimatorType _EstimatorType = Classifier.EstimatorType.Odds;
		private bool _bClassiTrainingEnabled;
		private int _iClassMinInstanceCount;
		private ClassifyConfidence _ClassifyConfidence;
		private bool _bInclApriProb;
		private bool _bUseOnlyWithTCondition;
		private double _dMinSupportTValue;
		private bool _bNextBestModus;
        #endregion
        public CClassifierSettings()
        {
            Initialize();
        }
        /// <summary>
        /// Assigns through the property, not the field, so the setter's switch fills in the derived
        /// fields and a change notification is raised.
        /// </summary>
        void Initialize()
        {
            ClassifyConfidence = ClassifyConfidence.NORMAL;
        }
        /// <summary>
        /// Passes the context, global storage and the name "ClassifierSettings" to the base
        /// builder; the parameterless constructor uses the base default constructor instead.
        /// </summary>
        public CClassifierSettings(CSystemContextData systemContext) :base(systemContext, null, null, StorageType.GLOBAL, "ClassifierSettings")
        {
            Initialize();
		}
        #region Public Properties

        [Category("Klassifikation")]
        [DisplayName("Lernen beim Archivieren")]
        [Description("Das automatische Lernen beim Archivierungsvorgang aktivieren.")]
        public Boolean ClassificTrainingEnabled
        {
            get { 
				return this._bClassiTrainingEnabled; 
			}
            set {
                this._bClassiTrainingEnabled = value;
                FirePropertyChanged("ClassificTrainingEnabled");
            }
        }

        /// <summary>
        /// Hidden and excluded from XML because each listed confidence level overwrites it with 3,
        /// so a stored value would not survive the next level assignment.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Category("Klassifikation")]
        [DisplayName("Min. Anzahl gelernter Heftungen")]
        [Description("Minimale Anzahl von gelernten Heftungen für die Klassifikation.")]
        public int MinInstanceCount
        {
            get { return this._iClassMinInstanceCount; }
            set { this._iClassMinInstanceCount = value; }
        }
		
        [Category("Klassifikation")]
        [DisplayName("Klassifikationssicherheit")]
        [Description("Bestimmt mit welcher Sicherheit die Klassifikation durchgeführt wird.")]
        [TypeCastContainer(typeof(ClassifyConfidence))]
        [EditorAttribute(typeof(TrackBarUITypeEditor), typeof(UITypeEditor))]
        public ClassifyConfidence ClassifyConfidence { 
			get { 
				return _ClassifyConfidence;
			}
            // The field is stored and the notification fired before the switch updates the derived
            // fields. For example, HIGH gives instance count 3, threshold 0.15, next-best off and
            // T-condition on. A value outside the six cases leaves the derived fields unchanged.
            set { 
				_ClassifyConfidence = value;
                FirePropertyChanged("ClassifyConfidence");
                switch(_ClassifyConfidence)
                {
                    // LOW is the only level with next-best mode on and the T-condition off.
                    case ClassifyConfidence.LOW:
						_bInclApriProb = false;
						_iClassMinInstanceCount = 3;
						_bNextBestModus = true;
						_bUseOnlyWithTCondition = false;
						break;
                    case ClassifyConfidence.NORMAL:
						_bInclApriProb = false;
						_iClassMinInstanceCount = 3;
						_dMinSupportTValue = 0.00001;
						_bNextBestModus = false;
						_bUseOnlyWithTCondition = true;
						break;
                    case ClassifyConfidence.HIGH:
						_bInclApriProb = false;
						_iClassMinInstanceCount = 3;
						_dMinSupportTValue = 0.15;
						_bNextBestModus = false;
						_bUseOnlyWithTCondition = true;
						break;
                    case ClassifyConfidence.VERY_HIGH:
						_bInclApriProb = false;
						_iClassMinInstanceCount = 3;
						_dMinSupportTValue = 0.3;
						_bNextBestModus = false;
						_bUseOnlyWithTCondition = true;
                        break;
                    case ClassifyConfidence.PROJECTION_2:
						_bInclApriProb = false;
						_iClassMinInstanceCount = 3;
						_dMinSupportTValue = 0.5;
						_bNextBestModus = false;
						_bUseOnlyWithTCondition = true;
                        break;
                    case ClassifyConfidence.PROJECTION:
						_bInclApriProb = false;
						_iClassMinInstanceCount = 3;
						_dMinSupportTValue = 0.8;
						_bNextBestModus = false;
						_bUseOnlyWithTCondition = true;
                        break;
                }
            }
        }
		
        /// <summary>
        /// These get-only views are rebuilt whenever ClassifyConfidence is assigned, including when
        /// it is deserialized, so they need no XML entry of their own.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public bool InclApriProb
        {
            get { return _bInclApriProb; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public Classifier.EstimatorType EstimatorType
        {
            get { return _EstimatorType; }
            set { _EstimatorType = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public bool UseOnlyWithTCondition
        {
            get { return _bUseOnlyWithTCondition; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public double MinSupportTValue
        {
            get { return _dMinSupportTValue; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public bool NextBestModus
        {
            get { return _bNextBestModus; }
        }
        #endregion
    }
}
