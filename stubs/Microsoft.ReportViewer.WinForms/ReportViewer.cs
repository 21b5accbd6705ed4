// Stand-in for Microsoft.Reporting.WinForms (ReportViewer, LocalReport, ReportDataSource,
// ReportParameter). This machine has no RDLC report renderer: the control keeps the report
// definition name, data sources and parameters it is given, and RefreshReport renders
// nothing, so the viewer stays empty.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        public ReportViewer()
        {
            LocalReport = new LocalReport();
        }

        public LocalReport LocalReport { get; private set; }

        /// <summary>No renderer: nothing is drawn.</summary>
        public void RefreshReport()
        {
            Invalidate();
        }
    }

    public class LocalReport
    {
        readonly Dictionary<string, ReportParameter> _parameters = new Dictionary<string, ReportParameter>();

        public string ReportEmbeddedResource { get; set; }
        public string ReportPath { get; set; }
        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();

        public void SetParameters(ReportParameter parameter)
        {
            _parameters[parameter.Name] = parameter;
        }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter p in parameters) SetParameters(p);
        }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public class ReportDataSource
    {
        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter()
        {
        }

        public ReportParameter(string name, string value)
        {
            Name = name;
            Values.Add(value);
        }

        public string Name { get; set; }
        public StringCollection Values { get; } = new StringCollection();
    }
}
