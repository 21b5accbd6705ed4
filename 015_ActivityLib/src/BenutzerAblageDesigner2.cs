/*
 * Gives a workflow designer a display of the user chosen in the activity's Kuerzel property, and
 * static helpers that fill user and group pick lists from the approval service. The designer reads
 * the Kuerzel value from its ModelItem and gets full names and user lists from a
 * DralalioMemberManager service in the designer Context. The static WFServerBase methods take an
 * IApproveService client, such as one built by GetServiceClient, and turn its answers into
 * ObservableCollections for binding. Both paths treat the key SYSTEMVAR.ABSENDER as a special
 * entry for the workflow's creator instead of looking it up.
 */
using System;
using System.Activities.Presentation;
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using Dralalio;
using Dralalio.ApproveService;
using System.Activities.Presentation.Services;
using Types;
using System.Windows.Controls;
using System.Activities;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using System.Data.Odbc;
using System.Reflection;
using UAManagement.Logging;
using UAManagement;

namespace ActivityLib
{
    // Interaction logic for BenutzerAblageDesigner2.xaml
    public partial class BenutzerAblageDesigner2 : ActivityDesigner
    {
        /// <summary>
        /// Last Kuerzel seen by FullnameString; starting empty means the first real key always
        /// differs and triggers a lookup.
        /// </summary>
        private string _sKuerzel = string.Empty;
        private string _sFullName = string.Empty;
        /// <summary>
        /// Holds the last fetched list, so reads made while Context is null return that list, or
        /// null if none was fetched yet.
        /// </summary>
        private Dralalio.ApproveService.ArchivUser[] _userlist;
        private DralalioMemberManager _mm;

        /// <summary>
        /// Userlist
        /// </summary>
        public Dralalio.ApproveService.ArchivUser[] Userlist
        {
            get
            {
                // Each read with a Context asks the member manager again; nothing here caches
                // across reads.
                if (this.Context != null)
                {
                    _mm = (DralalioMemberManager)this.Context.Services.GetService(typeof(DralalioMemberManager));
                    _userlist = _mm.GetUserList();
                }
                return _userlist;
            }
        }

        public string FullnameString
        {
            get
            {
                // If Kuerzel has no value, the cached name from the previous read is returned
                // unchanged.
                if (ModelItem.Properties["Kuerzel"].Value != null)
                {
                    // The creator placeholder gets a fixed label and never reaches the member
                    // manager.
                    if (ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString().Equals("SYSTEMVAR.ABSENDER"))
                    {
                        _sKuerzel = ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                        _sFullName = "Workflow Ersteller (SYSTEMVAR.ABSENDER)";
                    }
                    else
                    {
                        // A lookup is made only when the key changed. For example, reading twice
                        // while Kuerzel is ABC calls GetCombinedUserString once.
                        if (!_sKuerzel.Equals(ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString()))
                        {
                            _sKuerzel = ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString();
                            // _sKuerzel is already updated here. Without a Context the old full
                            // name stays in place until the key changes again.
                            if (this.Context != null)
                            {

                                _mm = (DralalioMemberManager)this.Context.Services.GetService(typeof(DralalioMemberManager));
                                _sFullName = _mm.GetCombinedUserString(ModelItem.Properties["Kuerzel"].Value.GetCurrentValue().ToString());
                            }
                        }
                    }
                }
                return _sFullName;
            }
        }

        public BenutzerAblageDesigner2()
        {
            InitializeComponent();
            // The Loaded handler is attached here; its body is empty.
            this.Loaded += new RoutedEventHandler(BenutzerAblageDesigner_Loaded);
        }

        private void BenutzerAblageDesigner_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Helps to define the metadata for your activity
        /// This metadata is stored in a hosting .dll file
        /// </summary>
        /// <param name="builder" />
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type activityType = typeof(BenutzerAblage);


            // Only Kuerzel stays visible in the property grid. The next three properties of
            // BenutzerAblage are hidden.
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Kuerzel"), new Attribute[] { BrowsableAttribute.Yes });
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Modul"), new Attribute[] { BrowsableAttribute.No });
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Description"), new Attribute[] { BrowsableAttribute.No });
            builder.AddCustomAttributes(activityType, activityType.GetProperty("WFStatusCode"), new Attribute[] { BrowsableAttribute.No });
        }
    }

    public class WFServerBase
    {
        /// <summary>
        /// Client für Dralalio ApproveService
        /// </summary>
        /// <returns></returns>
        public static Dralalio.ApproveService.IApproveService GetServiceClient()
        {
            // WF-Server holen
            OdbcConnection conn = new OdbcConnection(new UAManagement.Context.CBaseSystemContext(null, null).ConContext.UnidesConnectionString);
            // The connection is used only to look up the approve server's entry, and it is closed
            // before the client is built.
            conn.Open();
            // Picks the server registered as the WCF approve server type. Its ServerInfo decides
            // which endpoint the returned client talks to.
            UAManagement.Server.ServerInfo Server = UAManagement.Server.Server.GetByType(UAManagement.Server.WCFServerType.WCFApproveServer, conn);
            conn.Close();
            return Dralalio.WorkflowManager.GetApproveService(Server);
        }

        /// <summary>
        /// Vorschau für Benutzer
        /// </summary>
        /// <param name="_uas"></param>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public static string PrepareUserPreview(Dralalio.ApproveService.IApproveService _uas, string sValue)
        {
            string sVal = string.Empty;
            // A null value gives an empty string without calling the service.
            if (sValue != null)
            {
                // Any other key is resolved by the service. The creator key uses the resource
                // label, matching the entry that PrepareUserList adds.
                if (!sValue.Equals("SYSTEMVAR.ABSENDER"))
                {
                    sVal = _uas.GetCombinedUserString(sValue);
                }
                else
                {
                    if (sValue.Equals("SYSTEMVAR.ABSENDER"))
                    {
                        sVal = Resource.RS_FullnameAbsender;
                    }
                }
            }
            return sVal;
        }

        /// <summary>
        /// Benutzerliste
        /// </summary>
        /// <param name="_uas"></param>
        /// <returns></returns>
        public static System.Collections.ObjectModel.ObservableCollection<Dralalio.ApproveService.ArchivUser> PrepareUserList(Dralalio.ApproveService.IApproveService _uas)
        {
            System.Collections.ObjectModel.ObservableCollection<Dralalio.ApproveService.ArchivUser> lst = new System.Collections.ObjectModel.ObservableCollection<Dralalio.ApproveService.ArchivUser>();
            // Any exception during the calls is swallowed, and the list built up to that point is
            // returned. A failed call can therefore give an empty or partial list.
            try
            {
                // If the client is null or not alive, an empty list is returned.
                if (_uas != null && _uas.IsAlive())
                {
                    foreach (Dralalio.ApproveService.ArchivUser user in _uas.GetArchivUser())
                    {
                        lst.Add(user);
                    }
                    // Adds the creator entry last, with SYSTEMVAR.ABSENDER as both Kuerzel and
                    // Identity, so it can be picked like a real user.
                    lst.Add(new Dralalio.ApproveService.ArchivUser() { Kuerzel = "SYSTEMVAR.ABSENDER", Fullname = Resource.RS_FullnameAbsender, Identity = "SYSTEMVAR.ABSENDER" });
                }
            }
            catch (Exception) { }
            return lst;
        }

        public static System.Collections.ObjectModel.ObservableCollection<Dralalio.ApproveService.ArchivGroup> PrepareGroupBinding(Dralalio.ApproveService.IApproveService _uas, ComboBox cbx, object InitialValue)
        {
            var lstValues = new System.Collections.ObjectModel.ObservableCollection<Dralalio.ApproveService.ArchivGroup>();
            try
            {
                // Same guard and exception handling as PrepareUserList, but no placeholder entry
                // is added.
                if (_uas != null && _uas.IsAlive())
                {
                    foreach (Dralalio.ApproveService.ArchivGroup grp in _uas.GetArchivGroups())
                    {
                        lstValues.Add(grp);
                    }
                }
            }
            catch (Exception) { }
            // The result holds only the groups returned by GetArchivGroups.
            return lstValues;
        }
    }
}
