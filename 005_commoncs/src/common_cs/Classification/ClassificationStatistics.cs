using System;
using System.ComponentModel;
using System.Globalization;

namespace common_cs.Classification
{
    /// <summary>
    /// Running mean and variance of a series of values (Welford's method). The state is three
    /// numbers: count, mean and sum of squared deviations; GetDataAsString/SetDataFromString write
    /// and read them as three tokens "n mean m2". bSample: variance of a sample (n-1) instead of
    /// the population (n).
    /// </summary>
    public class RunningVarianceState
    {
        private bool _bSample;
        private long _n;
        private double _mean;
        private double _m2;

        public RunningVarianceState(bool bSample, long n, double mean, double m2)
        {
            _bSample = bSample;
            _n = n;
            _mean = mean;
            _m2 = m2;
        }

        public long Count { get { return _n; } }

        public void Push(double x)
        {
            _n++;
            double delta = x - _mean;
            _mean += delta / _n;
            _m2 += delta * (x - _mean);
        }

        public double Mean() { return _n > 0 ? _mean : 0; }

        public double Variance()
        {
            long d = _bSample ? _n - 1 : _n;
            return d > 0 ? _m2 / d : 0;
        }

        public double StandardDeviation() { return Math.Sqrt(Variance()); }

        public string GetDataAsString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1:R} {2:R}", _n, _mean, _m2);
        }

        public void SetDataFromString(string[] parts)
        {
            if (parts == null || parts.Length < 3)
                return;
            _n = long.Parse(parts[0], CultureInfo.InvariantCulture);
            _mean = double.Parse(parts[1], CultureInfo.InvariantCulture);
            _m2 = double.Parse(parts[2], CultureInfo.InvariantCulture);
        }

        public void SetDataFromString(string sData)
        {
            if (!string.IsNullOrWhiteSpace(sData))
                SetDataFromString(sData.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }

    /// <summary>Normal distribution helpers of the classifier.</summary>
    public static class NormalDistributionClass
    {
        /// <summary>Density of N(mean, stdDev) at x; for stdDev 0 it is 1 at the mean, else 0.</summary>
        public static double NormalDensityNrm(double x, double mean, double stdDev)
        {
            if (stdDev <= 0)
                return x == mean ? 1 : 0;
            double z = (x - mean) / stdDev;
            return Math.Exp(-0.5 * z * z) / (stdDev * Math.Sqrt(2 * Math.PI));
        }

        /// <summary>Cumulative distribution P(X &lt;= x) of the normal distribution the state describes.</summary>
        public static double NormalDistributionNormalized(double x, RunningVarianceState state)
        {
            double mean = state.Mean();
            double sd = state.StandardDeviation();
            if (sd <= 0)
                return x >= mean ? 1 : 0;
            return 0.5 * (1 + Erf((x - mean) / (sd * Math.Sqrt(2))));
        }

        // Abramowitz/Stegun 7.1.26, error below 1.5e-7
        private static double Erf(double x)
        {
            double t = 1 / (1 + 0.3275911 * Math.Abs(x));
            double y = 1 - (((((1.061405429 * t - 1.453152027) * t) + 1.421413741) * t - 0.284496736) * t + 0.254829592) * t * Math.Exp(-x * x);
            return x >= 0 ? y : -y;
        }
    }

    /// <summary>German names of the classification confidence levels in the property grid.</summary>
    public class ClassifyConfidenceConverter : EnumConverter
    {
        private static readonly string[] _names = { "Niedrig", "Normal", "Hoch", "Sehr hoch", "Projektion", "Projektion 2" };

        public ClassifyConfidenceConverter() : base(typeof(ClassifyConfidence)) { }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ClassifyConfidence)
            {
                int i = (int)(ClassifyConfidence)value;
                if (i >= 0 && i < _names.Length)
                    return _names[i];
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = value as string;
            if (s != null)
            {
                int i = Array.IndexOf(_names, s);
                if (i >= 0)
                    return (ClassifyConfidence)i;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
