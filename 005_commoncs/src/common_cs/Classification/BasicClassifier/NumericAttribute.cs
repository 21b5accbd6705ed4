/*
 * Wraps one mutable double so it can sit in a term's NumericAttributes array and be changed in
 * place.
 */
namespace common_cs.Classification.BasicClassifier
{
    public class NumericAttribute
    {
        private double _Value;
        public NumericAttribute(double value)
        {
            this._Value = value;
        }
        public double Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                this._Value = value;
            }
        }
    }
}
