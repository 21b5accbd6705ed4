// Own code that the tree lacks: the goods-receipt module of the UD window (UDInstance.BuWkViewer):
// one control that holds the grid of the receipts linked to the current document (BuWkViewDoc,
// top) and the grid of all receipts of the client (BuWkViewAll, bottom). Registering the module
// (SetContext) registers both grids with the same contexts; BuWkControllerFat then connects them
// with the document viewer.
using System.Collections.Generic;
using System.Windows.Forms;
using common_cs;

namespace Dralalio.UACommonDlg.Wawi
{
    public class BuWkModul : UVComponent
    {
        private readonly SplitContainer _split = new SplitContainer();
        private readonly BuWkViewDoc _buWkViewDoc = new BuWkViewDoc();
        private readonly BuWkViewAll _buWkViewAll = new BuWkViewAll();

        public BuWkModul()
            : base(new List<LicenseModel> { LicenseModel.UA_MASTER, LicenseModel.UA_MASTER_WaWi })
        {
            _split.Dock = DockStyle.Fill;
            _split.Orientation = Orientation.Horizontal;
            _buWkViewDoc.Dock = DockStyle.Fill;
            _buWkViewAll.Dock = DockStyle.Fill;
            _split.Panel1.Controls.Add(_buWkViewDoc);
            _split.Panel2.Controls.Add(_buWkViewAll);
            Controls.Add(_split);
        }

        /// <summary>The receipts linked to the current document.</summary>
        public BuWkViewDoc BuWkViewDoc { get { return _buWkViewDoc; } }

        /// <summary>All receipts of the client (filter by period, owner, supplier).</summary>
        public BuWkViewAll BuWkViewAll { get { return _buWkViewAll; } }

        /// <summary>Registers both grids with the module's contexts; each checks its own licence.</summary>
        protected override void Start()
        {
            _buWkViewDoc.SetContext(Context.Modul, Context.SystemContext, Context.UserContext, Context.MandantContext);
            _buWkViewAll.SetContext(Context.Modul, Context.SystemContext, Context.UserContext, Context.MandantContext);
        }
    }
}
