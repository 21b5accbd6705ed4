using System;
using System.ComponentModel;
using Dralalio.Context;
using common_cs.AppSettings;

namespace Dralalio.UACommonDlg
{
    /// <summary>
    /// Dieser Typ ist verantwortlich für die Bearbeitung der Einstellungen zum Auschecken aus dem Dokumentenserver
    /// Der Objekttyp bildet eine Zwischenschicht bei der Verwendung von Eigenschaftenbereichen (MemberVBs)
    /// </summary>
    public class ExternEditOptionsVB : CPropertiesViewBuilder
    {
        /// <summary>
        /// The property grid reads and writes through this context only; this builder keeps no copy
        /// of any value, so the grid always shows what is currently stored in the user data.
        /// </summary>
        private CUserContext _userContext;

        /// <summary>
        /// Konstruktor des Typs. 
        /// </summary>
        /// <param name="userContext">Das Objekt des Benutzerkontexts. Dieses wird benötigt um Einstellungen zu lesen und zu schreiben.</param>
        public ExternEditOptionsVB(CUserContext userContext)
        {
            // The argument is not checked here, so a null context fails only when the grid first
            // reads a property.
            _userContext = userContext;
        }

        /// <summary>
        /// Der Ordner der lokal zum Bearbeiten von ausgecheckten Dokumenten verwendet wird
        /// </summary>
        [DisplayName("Arbeitsverzeichnis")]
        [Category("Allgemein")]
        [Description("Ablageverzeichnis für die ausgecheckten Dateien")]
        [TypeCastContainer(typeof(FolderBrowseEditor))]
        public string WorkFolder
        {
            // The stored value is returned unchanged, and the folder picker opens with it.
            get { return _userContext.Data.ExternEditWorkFolder; }
            set
            {
                // The value is written straight into the user data without checking the path, so
                // an empty or null string is stored as given.
                _userContext.Data.ExternEditWorkFolder = value;
            }
        }

        /// <summary>
        /// Gibt an, ob nach jedem Auschecken ein Ordner zum Bearbeiten der ausgecheckten Datei festgelegt wird 
        /// </summary>
        [DisplayName("Arbeitsverzeichnis abfragen")]
        [Category("Allgemein")]
        [Description("Vor jedem Auscheckvorgang den Ort für das Arbeitsverzeichnis abfragen")]
        public bool AskByCheckedOut
        {
            get { return _userContext.Data.ExternEditAskByCheckedOut; }
            set
            {
                // The new value takes effect immediately in the shared user data, with no
                // confirmation step.
                _userContext.Data.ExternEditAskByCheckedOut = value;
            }
        }

        /// <summary>
        /// Gibt an ob nach dem Auschecken einer zu bearbeitenden Datei sofort die Bearbeitung gestartet werden soll
        /// </summary>
        [DisplayName("Aktion beim Auschecken")]
        [Category("Allgemein")]
        [Description("Gibt eine Aktion an, die nach dem Auscheckvorgang ausgeführt werden soll")]
        [TypeCastContainer(typeof(DescribedEnum))]
        public CUserContextData.EXT_EDIT_ACTION Action
        {
            // Whatever enum value is stored is shown, and the DescribedEnum editor lists the
            // choices for it.
            get { return _userContext.Data.ExternEditAction; }
            set { _userContext.Data.ExternEditAction = value; }

        }

        /// <summary>
        /// Gibt an, ob das Dokument auf die Zulässigkeit bei der internen Heftungsbearbeitung geprüft werden soll
        /// <c>true</c>, wann der Bearbeitungsmodus geprüft wird, ansonsten <c>false</c>
        /// </summary>
        [DisplayName("Bearbeitungsmodus prüfen")]
        [Category("Allgemein")]
        [Description("Auf für die interne Heftungsbearbeitung unzulässige Dateitypen prüfen.")]
        public bool ExternEditAskByCheckedOut
        {
            get { return _userContext.Data.ShowDlgExternEditOffer; }
            set { _userContext.Data.ShowDlgExternEditOffer = value; }
        }
    }
}
