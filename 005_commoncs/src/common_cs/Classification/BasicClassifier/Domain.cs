/*
 * Holds a named domain with a numeric ID and the estimator type used for it; all three values can
 * be changed after construction through plain properties.
 */
namespace common_cs.Classification.BasicClassifier
{
    public class Domain
    {
        private string _sName;
        private int _iDomainID;
        /// <summary>
        /// Starts as Odds unless changed through EstimatorType, since the constructor takes only
        /// the name and ID.
        /// </summary>
        private Classifier.EstimatorType _EstimatorType = Classifier.EstimatorType.Odds;

        public Domain(string sName, int iID)
        {
            _sName = sName;
            _iDomainID = iID;
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return _sName; }
            set { _sName = value; }
        }

        /// <summary>
        /// ID
        /// </summary>
        public int DomainID
        {
            get { return _iDomainID; }
            set { _iDomainID = value; }
        }

        /// <summary>
        /// EstimatorType
        /// </summary>
        public Classifier.EstimatorType EstimatorType
        {
            get { return _EstimatorType; }
            set { _EstimatorType = value; }
        }
    }
}
