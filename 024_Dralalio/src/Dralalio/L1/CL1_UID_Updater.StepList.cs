/*
 * Builds, inside the constructor of the partial class CL1_UID_Updater, an ordered list of update
 * steps. Each step is a CL1UIDUpdateFunctionDelegate wrapping one method of this class. The
 * entries written with this. are bound to the object under construction, so when invoked they
 * share its fields. List<T> keeps insertion order, so the place of each Add call fixes that step's
 * position, and anything reading _delList meets the steps in exactly this sequence. When the list
 * is full, the constructor sets a category text from a fixed prefix and the version of the
 * assembly that holds this code.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Dralalio.L1
{
  public partial class CL1_UID_Updater
  {
    /// <summary>
    /// Category text for this updater. Its initializer makes it empty, and the last statement of
    /// the constructor replaces it, so after construction it holds the prefix and the assembly
    /// version. The field has default private accessibility, but partial declarations form one
    /// class, so every part of CL1_UID_Updater can read it.
    /// </summary>
    string _sCategory = string.Empty;

    /// <summary>
    /// Fills the step list, then sets the category. No step is invoked here: constructing a
    /// delegate only captures a method and, for instance methods, this object as target. The
    /// constructor therefore does no update work and only fixes which methods are registered and in
    /// what order. Appending a new step at the end keeps the positions of all earlier entries
    /// unchanged.
    /// </summary>
    public CL1_UID_Updater()
    {
      // Gives the constructor a fresh, empty list, so each new updater starts with its own
      // sequence and nothing is carried over from other instances. This assignment must come
      // before every Add call. Any Add placed above it would go into whatever list the field held
      // before and would be discarded when the field is reassigned here.
      _delList = new List<CL1_UID_Updater.CL1UIDUpdateFunctionDelegate>();

      // First entry, so it sits at index zero. Because it is written as this.Update_Feldnamen, the
      // delegate targets this instance. Each method registered here must match the signature of
      // CL1UIDUpdateFunctionDelegate, or the line does not compile; the list can only hold that
      // one delegate type.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Update_Feldnamen));
      // Update_Feldnamen2 directly follows Update_Feldnamen. The same name stem followed by a
      // numeral shows up many times further down, for example AlterTable_WFInvitedUser,
      // AlterTable_WFInvitedUser2 and AlterTable_WFInvitedUser3. In each such set the numbered
      // entries are placed after the unnumbered one, and that relative order has to stay as it is
      // when entries are inserted.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Update_Feldnamen2));
      // First of many entries named for SYS_DMS_JOBS. Later ones include AlterTable_SYS_DMS_JOBS2,
      // 3 and 4, AlterTable_SYS_DMS_JOBS_AddSourceModul, the _MYSQL column entries, the POSTBACK
      // column entries, AlterTable_SYS_DMS_JOBS_AddTryCount and
      // AlterTable_SYS_DMS_JOBS_AddTryCountTimeStamp. Each of them stays behind this one in list
      // order.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_DMS_JOBS));
      // A run of Create_WF entries, from Create_WFDataFields through Create_WFTemplateFields.
      // Create_WFInvitedUser in this run stands before AlterTable_WFInvitedUser, the first
      // alteration entry named for that table. Create_WFSteps likewise stands before
      // ReCreate_WFSTEPS and AlterTable_WFSTEPS_MODIFY_DF_VALUE further down.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_WFDataFields));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_WFInvitedUser));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_WFPool));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_WFSteps));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_WFTemplate));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_WFTemplateFields));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_WFInvitedUser));
      // Create_SYS_DMS_HISTORY is placed well ahead of
      // AlterTable_SYS_DMS_HISTORY_SYS_WF_ARC_HISTORY, Update_USERINFO_SYS_DMS_HISTORY,
      // AlterTable_SYS_DMS_HISTORY_Add_ProcessType and
      // UpdateTable_SYS_DMS_HISTORY_Set_ProcessType. All four of those later entries name the same
      // table.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_SYS_DMS_HISTORY));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_SYS_SUCHMASKE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_WFInvitedUser2));
      // Create_WFGenerateDefs comes before every later entry whose name spells WFgenerateDefs,
      // WFGENERATEDDEFS or WFGenratedDefs. Those are the UpdateTable_WFgenerateDefs variants, the
      // three Update_WFGENERATEDDEFS_SET entries and the three Insert_WFGenratedDefs_GROUP
      // entries. They are spelled differently, so searching for one spelling misses the others.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_WFGenerateDefs));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_WFInvitedUser3));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.UpdateTable_WFgenerateDefs));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_DMS_JOBS2));
      // Create_WFSPLITS stands earlier than AlterTable_WF_SPLITS_4UKNR_and_StaticAppendedFields,
      // Alter_Table_WF_SPLITS_BigKredi and DataUpdate_SYS_BU_SPLIT_from_WF_Splits. Those are the
      // later entries that name this table.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_WFSPLITS));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.UpdateTable_WFgenerateDefs2));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_DMS_JOBS3));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_DMS_JOBS4));
      // Create_WFAblageStatus is registered here, and Update_MYSQL_WFAblageStatus is registered
      // much later in the list. The list holds both entries and keeps the create entry first.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_WFAblageStatus));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Update_SysDMSJobs));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Alter_Table_BENUTZER_Add_INAKTIV));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.UpdateTable_WFgenerateDefs_InsertTemplates));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.UpdateTable_WFgenerateDefs3));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_DMS_JOBS_AddSourceModul));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.UpdateTable_WFgenerateDefs_ChangeUserStore));
      // Create_SYS_WF_ARC is followed directly by Create_SYS_WF_ARC_HISTORY. Entries with the same
      // stems and a _MYSQL suffix come a few places later, in that same order. Further down,
      // AlterTable_SYS_WF_ARC_AddABHOLER, AlterTable_SYS_WF_ARC_AddABGEHOLT_AM and
      // AlterTable_SYS_WF_ARC_AddWF_BASE_ID name the first table, and
      // AlterTable_SYS_WF_ARC_HISTORY_Add_ProcessType names the second.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_SYS_WF_ARC));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_SYS_WF_ARC_HISTORY));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AddSYS_SERVER_Table));
      // ReCreate_WFSTEPS is placed after Create_WFSteps. AlterTable_WFINVITEDUSER_DROP_Stackid
      // comes directly behind it.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.ReCreate_WFSTEPS));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_WFINVITEDUSER_DROP_Stackid));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Update_WFGENERATEDDEFS_SET_INPUT_SPLIT));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Update_WFGENERATEDDEFS_SET_APPROVE_SEQUENCE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Update_WFGENERATEDDEFS_SET_KENNTNISNAHME_SEQUENCE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.UPDATE_DefServerFromUserPref));
      // From here a block of entries carries a _MYSQL suffix. Several of them share a stem with an
      // entry registered earlier without the suffix, for example Create_SYS_WF_ARC and
      // Create_SYS_WF_ARC_MYSQL. The list stores both and makes no selection between them; the
      // constructor adds every entry regardless of the database in use.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_DMS_JOBS_ExtMetaData_ToXML_MYSQL));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_DMS_JOBS_AddNextWorkflowColumn_MYSQL));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_DMS_JOBS_AddServertypColumn_MYSQL));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_DMS_JOBS_AddWFCOMPLETEDSTATUSColumn_MYSQL));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_DMS_JOBS_AddWF_IDColumn_MYSQL));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_DMS_JOBS_AddSOURCEMODULColumn_MYSQL));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_SYS_WF_ARC_MYSQL));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_SYS_WF_ARC_HISTORY_MYSQL));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_SYS_SERVER_MYSQL));
      // Create_BEN_FULLNAME_VIEW and Create_MYSQL_WorkflowTables come after the _MYSQL column and
      // table entries and before the next group of WFInvitedUser alterations.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_BEN_FULLNAME_VIEW));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_MYSQL_WorkflowTables));
      // Four consecutive AlterTable_WFInvitedUser entries. Add_LockedFlag comes before
      // Update_CheckOutFlag, and AddEditor comes before Add_LockedTimeStamp. Create_WFInvitedUser
      // and all earlier AlterTable_WFInvitedUser entries stand ahead of this group.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_WFInvitedUser_Add_LockedFlag));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_WFInvitedUser_Update_CheckOutFlag));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_WFInvitedUser_AddEditor));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_WFInvitedUser_Add_LockedTimeStamp));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Update_FeldWacKostMenge));
      // The three Insert_WFGenratedDefs_GROUP entries follow the Update_WFGENERATEDDEFS_SET
      // entries for input split, approve sequence and acknowledgement sequence that were
      // registered earlier. Each appears exactly once in the list.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Insert_WFGenratedDefs_GROUP_KENNTNISNAHME));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Insert_WFGenratedDefs_GROUP_SPLIT_INPUT));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Insert_WFGenratedDefs_GroupApprove));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Update_SysDMSHeftLock));
      // Delete_Default_Server follows AddSYS_SERVER_Table and UPDATE_DefServerFromUserPref, which
      // were added before it. The later server entries, AlterTable_SYS_SERVER_AddLastResponse and
      // the AlterTable_SYS_SERVER credential and trust entries, come after it.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Delete_Default_Server));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Alter_Table_GRUPPE_Add_INAKTIV));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_EventTablesAndView));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_ANZEIGEMASK_Table));
      // An escalation group. CreateWFEscalations and CreateWFNotifyEscalation are added before
      // AlterTableWFEscalations and AlterTableWFNotify_Escalation, so in list order each create
      // entry leads its own alter entry. CreateWFEscalationsMYSQL is registered near the end of
      // the list.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateWFEscalations));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateWFNotifyEscalation));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateWFUsedEscalation));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTables_LIC_MANAGEMENT));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateWFEscalationLevels));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateWFExecuted_Escalations));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateWFFetchBack_Escalations));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTableWFEscalations));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTableWFNotify_Escalation));
      // CreateTable_SYS_BENUTZER_STELLVERTRETER is placed immediately before
      // AlterTable_SYS_BENUTZER_STELLVERTRETER, so the alter entry directly follows its create
      // entry.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateBENUTZERRECHTEView));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateTable_SYS_BENUTZER_STELLVERTRETER));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_BENUTZER_STELLVERTRETER));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_WFPOOL_ADD_Inactiv));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateTables_SplitRegeln));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_KONTEN_VORSCHLAG));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateIndexForLoadStackJoin));
      // AlterTable_MANDANTEN and the AlterTable_Mandanten entry registered a little further down
      // differ only in letter case. C# identifiers are case-sensitive, so these are two separate
      // methods and two separate list entries.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_MANDANTEN));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateTables_LOCK));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateView_V_DOC_LOCKS_AGR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTableLiefernatenVorschlag));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateJornalBUMainView));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateJournalBUSplitView));
      // AlterTable_LIEFERANTEN_ADD_ASK_FLAG is registered here and again a few entries later. The
      // list holds two delegates for the same method at two positions, and nothing here removes or
      // skips repeated entries.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_LIEFERANTEN_ADD_ASK_FLAG));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.ConvertLiefernatenVorschlag));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_BNUTZER_ADD_MBF));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_DMS_HEFT_AddDocFix));
      // Create_V_KONTEN_VORSCHLAG is the first of three related view entries.
      // Create_V_KONTEN_VORSCHLAG_V2 and Create_V_KONTEN_VORSCHLAG_V3 follow much later, in that
      // order, with alterations of SYS_KONTEN_VORSCHLAG placed between them.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_V_KONTEN_VORSCHLAG));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_WFDataFields_AddPrimary));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_Default_RechnungswesenTemplate));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_V_DOC_EXTENSIONS));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_Mandanten));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Update_RechnungswesenTemplate_Fields));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_SYS_KOSTENSTELLEN_Table));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_WFNOTIFY_ESCALATION_Add_MAIL_TO_ADRESSINGTYPE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_LIEFERANTEN_ADD_ASK_FLAG));
      // CreateTable_SYS_WIEDERVORLAGE and CreateTable_SYS_WIEDERVORLAGE_ARC are each placed ahead
      // of the alterations that name their tables. AlterTable_SYS_WIEDERVORLAGE and
      // AlterTable_SYS_WIEDERVORLAGE2 are added nearby, and AlterTable_SYS_WIEDERVORLAGE3 and
      // AlterTable_SYS_WIEDERVORLAGE4 much further down.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateTable_SYS_WIEDERVORLAGE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_WIEDERVORLAGE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateTable_SYS_WIEDERVORLAGE_ARC));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.StandatdRechteAktualisieren));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_WFInvitedUserAlias));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_WIEDERVORLAGE2));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.AlterTable_SYS_WIEDERVORLAGE_ARC));
      // Create_SYS_KI_DOMAIN is immediately followed by its _MYSQL counterpart. Both are kept, so
      // the list gains two entries here.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_SYS_KI_DOMAIN));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.Create_SYS_KI_DOMAIN_MYSQL));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.CreateIndexForSYS_DOKUMENTE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(this.UPDATE_RULE_LOCKS));

      // From this point most entries leave out this. before the method name. In the language, a
      // bare method group binds the delegate to this instance if the method is an instance method,
      // or to no target if the method is static. The list stores either kind in the same way.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_V_SYS_BU_MAIN_SUCHTAB));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateFieldWKZ_Default_RechnungswesenTemplate));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(StandardRechteAktualisieren_Web));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(BuilDefaultAutoGroups));

      // Create_SYS_ARC_DOC_OCR, AlterTable_ORDNER_ADD_AUTO_OCR, AlterTable_SYS_DMS_PAGES,
      // Create_SYS_ORIGINS, Create_SystemOrginaleRechnungen and CreateArcIndexForSYS_DOKUMENTE are
      // registered one after another. CreateArcIndexForSYS_DOKUMENTE comes after
      // CreateIndexForSYS_DOKUMENTE, which was added earlier.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_ARC_DOC_OCR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_ORDNER_ADD_AUTO_OCR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_PAGES));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_ORIGINS));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SystemOrginaleRechnungen));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateArcIndexForSYS_DOKUMENTE));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateIndexForLieferantenJoin));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CLEAN_CLASSIFY_DATA));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_ZUGFERD_XMLS));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_FELDER));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_SERVER_AddLastResponse));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_JOBS_AddServerId));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_SCHLAGWOERTER));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTableLieferanten_BIC));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateBasisRegale));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateSysMasken));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_KOSTENSTELLEN_460));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UPDATE_KONTEN));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CREATE_SYS_ARC_DOC_DELETED));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_SAMMEL_EMAIL));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UPDATE_EVENT_ART_DESCRIP));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UPDATE_EVENT_ART_DESCRIP_STACK_TRANSFER));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_LIEFERANTEN_ADD_STDWORKFLOW));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UPDATE_EVENT_ART_DESCRIP_Add_Workflow_Deleted));

      // CreateAndFill_SYS_ARC_FELDER_Table comes before Insert_SYS_ARC_FELDER and
      // Insert_SYS_ARC_FELDER2, which are added later in that order.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateAndFill_SYS_ARC_FELDER_Table));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_WFPOOL_ADD_SYSTEMWORKFLOW));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(ReplaceUser_ORDNER_Daten));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_ZUGFeRD_Settings));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_ZUGFeRD_Field_Settings));


      // Create_SYS_TRACKING_RECORDS and Create_SYS_TRACKING_RECORD_VALUES are added here.
      // AlterTable_SYS_TRACKING_RECORDS_ADD_WF_ID and the _ARC tracking entries follow later. The
      // four CreateTable tracking entries with a _MYSQL suffix come near the end of the list.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_TRACKING_RECORDS));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_TRACKING_RECORD_VALUES));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_KI_CATEGORIES));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_KI_TERMS));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Update_REGALE_SysOriginal_Description));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Update_ORGINAL_LESER_GRUPPE));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_Index_GRUPPENRECHTE));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateErfassungsregal));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_STAPEL));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_MAPPEN));

      // AlterTable_MANDANTEN_ADD_BELEGNUMMER, Create_SYS_LOCK, Create_SystemWorkflowsUngebunden
      // and UPDATE_EVENT_ART_DESCRIP_Add_Workflow_Instance_Deleted are added in this order. The
      // related Create_SystemWorkflowsKilled and Create_SystemWorkflowsDataFields come later.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_MANDANTEN_ADD_BELEGNUMMER));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_LOCK));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SystemWorkflowsUngebunden));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UPDATE_EVENT_ART_DESCRIP_Add_Workflow_Instance_Deleted));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SystemWorkflowsKilled));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_TRACKING_RECORDS_ADD_WF_ID));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_UAVIEW_JOIN_INDEX));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateTable_WFDATAFIELDS));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SystemWorkflowsDataFields));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateV_SYS_ARC_DOC_WITHOUT_DELETED_View));

      // The two history tables are handled together. One combined alteration entry is followed by
      // one Update_USERINFO entry per table, with SYS_DMS_HISTORY before SYS_WF_ARC_HISTORY. The
      // ProcessType entries added later keep the same table order.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_HISTORY_SYS_WF_ARC_HISTORY));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Update_USERINFO_SYS_DMS_HISTORY));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Update_USERINFO_SYS_WF_ARC_HISTORY));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_MAIN_SPLIT_ARC));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_MAIN_SPLIT));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Insert_SYS_ARC_FELDER));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_MODUL_VERSIONS));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(SetUNIDES_UADMS_AUTO_CLOSE_OFF));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_FELDER_ADD_EXT_ART));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_XMLEXPORT_SETTING_PROFILE));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(ALterTableLieferantenNewPKWithKndNr));

      // CreateTable_SYS_ZV and CreateTable_SYS_ZV_ARC are each registered ahead of the FIBU
      // alterations that name them. Those alterations, AlterTable_SYS_ZV_ARC_AddFIBU and then
      // AlterTable_SYS_ZV_AddFIBU, list the ARC table first, the reverse of the create order.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_ZV));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_STAPEL_Add_MASKNAME));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_HEFT_ADD_SEPA_STATE));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_ZV_ARC));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_ERF_MASKEN));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_MANDANTEN_ADD_LFR_NR_EQ_KTO_NR));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_MAND_BANKKONTEN));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_AlterExtArtInfo));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ZV_ARC_AddFIBU));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ZV_AddFIBU));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Insert_SYS_ARC_FELDER2));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_LIEFERANTEN_ASK_USER_IF_EMPTY_DEFAULT));
      // KompressPLZ_V47 and CreateIndexForLieferanten_V47 share a suffix and are added next to
      // each other. The index entry sits after CreateIndexForLieferantenJoin, added earlier.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(KompressPLZ_V47));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateIndexForLieferanten_V47));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_WFPOOL_Add_BASEID));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateTable_Lieferanten_Modify_Workflow));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateTable_SYSPARA_Modify_STDWorkflows));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateTable_SYS_STAPEL_UPDATE_MASKID));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(SET_STD_VALUE_HAUPTBUCHUNG));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateTable_GRUPPENRECHTE_UNGEBUNDEN));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTableLieferanten_Add_SEPAFlag));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Inserts_in_SYS_XMLEXPORT_SETTING_PROFILE));

      // Create_SYS_ARC_TRACKING_RECORDS comes before Create_SYS_ARC_TRACKING_RECORD_VALUES. The
      // same order is kept for the main tracking entries and for the _MYSQL tracking entries.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_ARC_TRACKING_RECORDS));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_ARC_TRACKING_RECORD_VALUES));

      // Create_SYS_DMS_JOBS_VOLLTEXT and Create_SYS_WF_ARC_VOLLTEXT are placed before
      // Create_SYS_DMS_JOBS_CREATE_FULLTEXT and Create_SYS_WF_ARC_CREATE_FULLTEXT. The DMS_JOBS
      // entry leads the WF_ARC entry in both pairs.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_DMS_JOBS_VOLLTEXT));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_WF_ARC_VOLLTEXT));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_V_KONTEN_VORSCHLAG_V2));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_SUCHTAB_ADD_HAS_ORIGIN));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_KOSTENSTELLEN_460_MYSQL));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_DMS_JOBS_CREATE_FULLTEXT));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_WF_ARC_CREATE_FULLTEXT));


      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_EXT_DOC_INDEX));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Delete_Default_FileConvertMethod));

      // Two SYS_SUCHMASKE update entries surround AlterTable_SYS_SUCHMASKE_ADD_IST_BAUM, so its
      // position between AlterTable_UDATE_SYS_SUCHMASKE and AlterTable_UDATE_SYS_SUCHMASKE2 is
      // fixed by these three lines.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_UDATE_SYS_SUCHMASKE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_SUCHMASKE_ADD_IST_BAUM));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_UDATE_SYS_SUCHMASKE2));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_PUBLISHED_DOCS));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(InsertDefaultSearchMask_Volltext));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(ReplaceSysFieldPlaceholder));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_UKNR));

      // After AlterTables4UKNR_and_StaticAppendedFields and the WF_SPLITS counterpart, three
      // DropAndInsertNewView entries recreate views named for BU_MAIN and the journal. They are
      // placed after CreateTable_SYS_UKNR and Create_V_SYS_BU_MAIN_SUCHTAB, which were added
      // earlier.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTables4UKNR_and_StaticAppendedFields));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_WF_SPLITS_4UKNR_and_StaticAppendedFields));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(DropAndInsertNewView_V_SYS_BU_MAIN_SUCHTAB));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(DropAndInsertNewView_V_JOURNAL_BU_MAIN));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(DropAndInsertNewView_V_JOURNAL_BU_SPLIT));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_KONTEN_VORSCHLAG2));
      // The external-user group. AlterTable_WFPOOL_ADD_HAS_EXTERNUSER comes first, then
      // CreateTable_EXTERN_WORKFLOW_USER and the two LINKED_EXTERN_USER_TO_WORKFLOW tables. The
      // matching ADD_EXTUSER_Columns alterations and AlterTable_EXTERN_WORKFLOW_USER_Rename come
      // later.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_WFPOOL_ADD_HAS_EXTERNUSER));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_EXTERN_WORKFLOW_USER));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_LINKED_EXTERN_USER_TO_WORKFLOW));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_LINKED_EXTERN_USER_TO_WORKFLOW_ARC));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CREATE_LoginLogEntry));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_PUBLISHED_DOCS_ARC));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Update_PUBLISHED_DOCS));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Update_PUBLISHED_DOCS_ARC));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_LoginLogs));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_ARCHIV_FILE_LINKS));


      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WIEDERVORLAGE3));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_LINKED_EXTERN_USER_TO_WORKFLOW_ADD_EXTUSER_Columns));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_LINKED_EXTERN_USER_TO_WORKFLOW_ARC_ADD_EXTUSER_Columns));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SystemJobsArchiviert));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Update_SYS_ANZEIGEMASKE));


      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_GroupSystemJobsArchiviert));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_JOBS));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_JOBS_ARCHIV_ACTIVITY));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_JOBS_ARCHIV_ACTIVITY_HEFT));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WIEDERVORLAGE4));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_JOBS_Add_StatusMessage));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_ARCHIV_FILE_LINKS_Add_MANDNR));

      // Three rename entries for SYS_UKNR, SYS_SAMMEL_EMAIL and EXTERN_WORKFLOW_USER. Later
      // entries that still use the names SYS_UKNR and SYS_SAMMEL_EMAIL, such as
      // Alter_Table_SYS_UKNR_BigKredi and AlterTable_SYS_SAMMEL_EMAIL_Add_IS_NOTIFICATION_MAIL,
      // all come after these renames in the list.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_UKNR_Rename));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_SAMMEL_EMAIL_Rename));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_EXTERN_WORKFLOW_USER_Rename));

      // Five Convert entries, for the display-mask table and four event tables, are placed
      // together. Create_ANZEIGEMASK_Table and Update_SYS_ANZEIGEMASKE, added earlier, stay ahead
      // of the first of them.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Convert_ANZEIGEMASK_Table));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Convert_EVENTS2_Table));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Convert_EVENT_ART_DESCRIP_Table));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Convert_EVENT_MODUL_DESCRIP_Table));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Convert_EVENT_LEVEL_DESCRIP_Table));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_ERPQUERY));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateBENUTZERRECHTE_VIEWERView));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_FULLTEXT_IDX));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_JOBS_AddWF_BEGIN_ARCHIVID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WF_ARC_AddWF_ARCHIVID_Fields));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_HEFT_AddWF_ARCHIVID_Fields));
      // Three steps for the BU_SLPIT_GUID column, kept in this order: the column is added to
      // SYS_BU_SPLIT, then Update_SYS_BU_SPLIT_SetBU_SLPIT_GUID, then the column for the ARC
      // table. Moving the update entry above the add entry would reverse their positions in the
      // list.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_SPLIT_AddBU_SLPIT_GUID));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Update_SYS_BU_SPLIT_SetBU_SLPIT_GUID));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_SPLIT_ARC_AddBU_SLPIT_GUID));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_GRP_WF));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Update_MYSQL_WFAblageStatus));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_Table_BU_WK_ABGLEICH));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WF_ARC_AddABHOLER));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WF_ARC_AddABGEHOLT_AM));

      // CreateTable_SYS_WF_DECISIONS immediately precedes the only alteration entry in this list
      // that names SYS_WF_DECISIONS.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_WF_DECISIONS));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WF_DECISIONS_AddROLE_INFO_ADRESSAT_ART));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_BU_MAPPING));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateTable_GRUPPENRECHTE_UNGEBUNDEN2));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_WF_PFLICHTFELDER));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_MAND_KASSE));

      // The BigKredi block adds one entry per named table: seventeen consecutive Alter_Table
      // entries, each with its own table name. Their order among themselves is only their list
      // order, but the block as a whole comes after the create entries for all of those tables
      // that are registered earlier.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_LIEF_KONTEN_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_LIEFERANTEN_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_SYS_MASKEN_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_SYS_BU_MAIN_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_SYS_BU_MAIN_ARC_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_SYS_KONTENVORSCHLAG_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_MANDANTEN_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_SYS_ZV_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_SYS_ZV_ARC_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_SYS_BU_SPLIT_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_SYS_BU_SPLIT_ARC_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_SYS_UKNR_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_SYS_ZUGFERD_FIELD_SETTINGS_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_SYS_ZUGFERD_SETTINGS_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_WF_SPLITS_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_KONTEN_BigKredi));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Alter_Table_SYS_MAND_KASSE_BigKredi));

      // CreateTable_SYS_CSV2ORDER_PROFILEIDX comes before CreateTable_SYS_CSV2ORDER_PROFILES.
      // Later CSV2ORDER entries, including the FIELDIDX value inserts and the profile move and
      // delete steps, come after both.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_CSV2ORDER_PROFILEIDX));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_CSV2ORDER_PROFILES));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_LIEFERANTEN_SetDefault_ENABLE_WFNOTES));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UPDATE_S_KTO_LEN));

      // CreateAlterTable_SYS_BU_WK, CreateAlterTable_SYS_BU_WK_ARC and Create_SYS_ZUGFERD_XMLS_ARC
      // are added here. The many AlterTable_SYS_BU_WK and SYS_BU_WK_ARC column entries below all
      // come after these two.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateAlterTable_SYS_BU_WK));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateAlterTable_SYS_BU_WK_ARC));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_ZUGFERD_XMLS_ARC));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_WFSTEPS_MODIFY_DF_VALUE));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_WF_MAIN));

      // First SYS_ORDER alterations. AlterTable_SYS_ORDER_RENAME_SYS_EXT_WE further down stands
      // after all of these and after the SYS_ORDER column entries for PROCESSED_BY_WFSERVER,
      // MANDNR, KANZLEI, BETRIEBNR and FIBU. Entries after that rename name SYS_EXT_WE instead.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ORDER));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ORDER_addCol_HEFT_UID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ORDER_addCol_PARENT_UID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ORDER_addCol_INT_LIEFERANT));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ORDER_addCol_EXT_LIEFERANT));

      // Five POSTBACK column entries for SYS_DMS_JOBS. AlterTable_SYS_DMS_JOBS_addCol_ISPOSTBACKWF
      // and AlterTable_WFESCALATIONS_addCol_INCLUDE_POSTBACKWF come after them.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_JOBS_AddColumn_POSTBACK_TIMESTAMP));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_JOBS_AddColumn_POSTBACKTYPE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_JOBS_AddColumn_POSTBACK_REASON));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_JOBS_AddColumn_POSTBACK_TIGGERTYPE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_JOBS_AddColumn_POSTBACK_TIGGERKEY));

      // Create_SYS_WARENEINGANG comes first, then column entries for SYS_BU_WK and SYS_BU_WK_ARC,
      // then Create_SYS_WARENEINGANG_ARC. The entries that add columns to either SYS_WARENEINGANG
      // table come later and stay behind both create entries.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_WARENEINGANG));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_addCol_HEFT_UID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_addCol_INT_LIEFERANT));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_addCol_EXT_LIEFERANT));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_addCol_HEFT_UID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_addCol_INT_LIEFERANT));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_addCol_EXT_LIEFERANT));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_WARENEINGANG_ARC));

      // A grid of column entries. The same four columns, MANDNR, KANZLEI, BETRIEBNR and FIBU, are
      // added per table for SYS_BU_WK_ARC, SYS_BU_WK, SYS_WARENEINGANG and SYS_WARENEINGANG_ARC,
      // following five SYS_ORDER entries. A column added to one of these tables needs its own
      // entry for each of the others.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ORDER_addCol_PROCESSED_BY_WFSERVER));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ORDER_addCol_MANDNR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ORDER_addCol_KANZLEI));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ORDER_addCol_BETRIEBNR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ORDER_addCol_FIBU));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_addCol_MANDNR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_addCol_KANZLEI));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_addCol_BETRIEBNR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_addCol_FIBU));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_addCol_MANDNR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_addCol_KANZLEI));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_addCol_BETRIEBNR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_addCol_FIBU));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_addCol_MANDNR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_addCol_KANZLEI));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_addCol_BETRIEBNR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_addCol_FIBU));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_ARC_addCol_MANDNR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_ARC_addCol_KANZLEI));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_ARC_addCol_BETRIEBNR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_ARC_addCol_FIBU));

      // Rename entry for SYS_ORDER to SYS_EXT_WE. The entries after it that name SYS_EXT_WE are
      // the HEFT_UID, DATEINAME, WE_DATUM, DELETE_FLAG and KONTENVORSCHLAG entries.
      // CreateTable_SYS_ORDER and two more SYS_ORDER column entries are registered after this
      // rename too.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ORDER_RENAME_SYS_EXT_WE));

      // Column renames. HEFT_UID on SYS_EXT_WE and both SYS_WARENEINGANG tables, LIEFERSCHEIN_UID
      // and DOC_UID on both SYS_BU_WK tables, and a separate DOC_UID_ARC entry for the ARC table.
      // The DOC_UID entry for SYS_BU_WK_ARC is placed before the one for SYS_BU_WK.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_EXT_WE_RenameCol_HEFT_UID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_RenameCol_LIEFERSCHEIN_UID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_RenameCol_LIEFERSCHEIN_UID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_RenameCol_DOC_UID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_RenameCol_DOC_UID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_RenameCol_HEFT_UID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_ARC_RenameCol_HEFT_UID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_RenameCol_DOC_UID_ARC));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_JOBS_addCol_ISPOSTBACKWF));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_WFESCALATIONS_addCol_INCLUDE_POSTBACKWF));

      // DATEINAME column renames, one entry per table: SYS_EXT_WE, SYS_BU_WK, SYS_BU_WK_ARC,
      // SYS_WARENEINGANG_ARC and SYS_WARENEINGANG.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_EXT_WE_RenameCol_DATEINAME));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_RenameCol_DATEINAME));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_RenameCol_DATEINAME));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_ARC_RenameCol_DATEINAME));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_RenameCol_DATEINAME));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_UAK_PROFILES));

      // WE_DATUM column entries for the same five tables, each placed after that table's create or
      // rename entry earlier in the list.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_addCol_WE_DATUM));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_EXT_WE_addCol_WE_DATUM));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_addCol_WE_DATUM));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_addCol_WE_DATUM));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WARENEINGANG_ARC_addCol_WE_DATUM));

      // Server credential entries. AlterTable_SYS_SERVER_AddUSRNAME_PASSWD comes before
      // Update_SYS_SERVER_AddUSRNAME_PASSWD, and AlterTable_SYS_SERVER_Change_PASSWD_Width follows
      // a little later.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_SERVER_AddUSRNAME_PASSWD));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Update_SYS_SERVER_AddUSRNAME_PASSWD));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_SERVER_AddValidateClientWithChainTrust));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_addCols_CORRECTION_VALUES));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_addCols_CORRECTION_VALUES));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_addCols_CORRECTION_TYPE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_addCols_CORRECTION_TYPE));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_SERVER_Change_PASSWD_Width));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_CSV2ORDER_PROFILES_addCols_MandData));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_addCols_CorrectionText));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_addColl_CorrectionText));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_STAPEL_addCol_PK_NR));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_UEDIRS_addCol_AutoImport));

      // CSV2ORDER_FIELDIDX entries. Columns INT_FIELD_NAME and STD_VALUES are added first, then
      // the Insert..._UC_WE, ..._WE_Import and ..._UC_WE_3 value entries and the STD_VALUES_2 and
      // FINAL variants, mixed with correction-column entries for SYS_BU_WK.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_SYS_CSV2ORDER_FIELDIDX_add_INT_FIELD_NAME));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Insert_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_UC_WE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_ARC_addCols_CorrectionNettoMWST));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_WK_addColl_CorrectionNettoMWST));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Insert_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_WE_Import));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_WE_Tables_addColumn_WE_SCHEIN_NR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_LIEFERANTEN_ALT_BU_KONTO));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Insert_STDValues_Postback_WE_Timer));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_SYS_EXT_WE_add_DELETE_FLAG));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_2));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_SYS_BU_WK_add_KORREKTUR_MENGE_ART));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_SYS_BU_WK_ARC_add_KORREKTUR_MENGE_ART));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_SYS_BU_WK_add_Colls_GESAMT_PREISE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_SYS_BU_WK_ARC_add_Colls_GESAMT_PREISE));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Insert_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_UC_WE_3));

      // Two entries whose names begin AlterTable_AddColumn yet end in drop_Colls_CorrectionValues,
      // for SYS_WARENEINANG and its ARC table; the identifiers are spelled without the G. They
      // come after the correction-value column entries added earlier.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_SYS_WARENEINANG_drop_Colls_CorrectionValues));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_SYS_WARENEINANG_ARC_drop_Colls_CorrectionValues));

      // These entries wrap the method group in parentheses. That produces the same delegate as the
      // plain form. This group adds four _MYSQL tracking tables, and their non-suffixed
      // counterparts were registered earlier.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.CreateTable_SYS_TRACKING_RECORDS_MYSQL)));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.CreateTable_SYS_TRACKING_RECORD_VALUES_MYSQL)));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.CreateTable_SYS_ARC_TRACKING_RECORDS_MYSQL)));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.CreateTable_SYS_ARC_TRACKING_RECORD_VALUES_MYSQL)));

      // CreateTable_WF_INVITED_USER_MYSQL and Create_WFGenerateDefs_MYSQL add two more _MYSQL
      // entries whose non-suffixed counterparts were added near the start of the list.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.CreateTable_WF_INVITED_USER_MYSQL)));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.Create_WFGenerateDefs_MYSQL)));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.Insert_RechnungspruefungTemplate_MYSQL)));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.AlterTable_WFPOOL_AddColumn_MODUL_ABLAGEN)));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.AlterTable_SYS_BU_WK_addCol_KONTENVORSCHLAG)));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.AlterTable_SYS_BU_WK_ARC_addCol_KONTENVORSCHLAG)));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.AlterTable_SYS_EXT_WE_addCol_KONTENVORSCHLAG)));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.AlterTable_AddColumn_WFPOOL_AddWE_PRUEFUNG)));

      // Three FINAL FIELDIDX entries, the base one followed by _KONTENVORSCHLAG and _BELEGDATUM.
      // CreateTable_WF_INVITED_USER_ALIAS_MYSQL is added right after them.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.AlterTable_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_FINAL)));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.AlterTable_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_FINAL_KONTENVORSCHLAG)));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.AlterTable_SYS_CSV2ORDER_FIELDIDX_add_STD_VALUES_FINAL_BELEGDATUM)));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_WF_INVITED_USER_ALIAS_MYSQL));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.AlterTable_SYS_JOBS_ARCHIV_ACTIVITY_MYSQL_AddIndex)));

      // Five steps in order. The MANDANT relation table is created, filled from the profiles, the
      // MAND columns are deleted from the profiles, then Move_Colls and INSERT_STD follow. Putting
      // the column deletion before the fill would swap their positions.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_CSV2ORDER_PROFILES_MANDANT));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_FillMandRelationTable_fromCSV2Order_PROFILES));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_CSV2ORDER_PROFILES_DelColls_MAND));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_CSV2ORDER_PROFILES_Move_Colls));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_CSV2ORDER_PROFILES_INSERT_STD));

      // CreateTable_SYS_ORDER is added after the SYS_ORDER to SYS_EXT_WE rename entry. The two
      // alterations behind it name the same table.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_ORDER));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ORDER_addCols_MandData));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ORDER_addCols_Origin));


      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_MANDANTEN_Add_Cols_DMS_WITHORIGINS_ANNOBRANDING));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_Mandanten_addCol_DMS_XML_ONLY));


      // The LKZ group. AlterTable_LIEFERANTEN_PLZ and the LKZ column come before CreateTable_LKZ
      // and FillTable_LKZ. The later MANDANTEN and MND alterations come before ReFillTable_LKZ,
      // which is the last LKZ entry.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_LIEFERANTEN_PLZ));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_LIEFERANTEN_Add_LKZ));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_LKZ));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(FillTable_LKZ));


      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_FILEPWDS));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_MANDANTEN_PLZ));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_MANDANTEN_Add_LKZ));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_LIEFERANTEN_MND_PLZ));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_LIEFERANTEN_Add_MND_LKZ));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(ReFillTable_LKZ));

      // Two DATEV MANDANTEN column entries, then FillTable_Mandanten_DATEV_INTERN_MANDNR, which is
      // placed after the column entry of the same name.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_MANDANTEN_Add_DATEV_CLIENT_ID));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_MANDANTEN_Add_DATEV_INTERN_MANDNR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(FillTable_Mandanten_DATEV_INTERN_MANDNR));

      // AlterTableSYS_KONTEN_VORSCHLAG comes immediately before Create_V_KONTEN_VORSCHLAG_V3.
      // AlterTableSYS_KONTEN_VORSCHLAG_BUCHUNGS_ART is added much later.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTableSYS_KONTEN_VORSCHLAG));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_V_KONTEN_VORSCHLAG_V3));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_JOB_START_OPTION));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_GroupWFArchivRecherche));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_JOBS_AddWF_BASE_ID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WF_ARC_AddWF_BASE_ID));

      // GROUPTYPE sequence on GRUPPE. AlterTable_GRUPPE_AddGROUPTYPE comes before
      // UpdateTable_GRUPPE_Set_GROUPTYPE, and UpdateTable_GRUPPE_Set_GROUPTYPE_MYSQL comes later.
      // AlterTable_GRUPPE_DropColumn_GROUPTYPE and AlterTable_GRUPPE_ReAddGROUPTYPE are added
      // further down, in that order.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_GRUPPE_AddGROUPTYPE));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateTable_GRUPPE_Set_GROUPTYPE));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_MAND_WF));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateSysParaWF_RightMode));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_REGELN_KI));

      // DataUpdate_SYS_BU_MAIN_from_WF_MAIN comes after Create_WF_MAIN.
      // DataUpdate_SYS_BU_SPLIT_from_WF_Splits comes after the two BU_SPLIT alterations directly
      // above it.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(DataUpdate_SYS_BU_MAIN_from_WF_MAIN));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_SPLIT));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_BU_SPLIT_ARC));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(DataUpdate_SYS_BU_SPLIT_from_WF_Splits));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_KI_TAGS));

      // KI_ENABLED columns for MANDANTEN and LIEFERANTEN, then WORKING_JOB_ID for SYS_MAPEN
      // (spelled so in the identifier), an ARC_IDX_KEY column, and WORKING_JOB_ID for
      // SYS_DMS_HEFT.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_MANDANTEN_Add_KI_ENABLED));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_LIEFERANTEN_Add_KI_ENABLED));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_SYS_MAPEN_Add_WORKING_JOB_ID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_ERF_MASKEN_FELDER_Add_ARC_IDX_KEY));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_SYS_DMS_HEFT_Add_WORKING_JOB_ID));

      // Capture job function names are inserted or updated, then the GarlaTix capture masks are
      // built and their SL field is updated. Further mask updates follow further down.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(INSERT_UPDATE_SYSPARA_CapExtJobFunctionDefNames));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(BuildErfMaskenGarlaTix));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateErfMaskenGarlaTix_SL_FIELD));

      // BuildErfMaskenFIELD_MWST_TableAndInsertData is placed after BuildErfMaskenGarlaTix and its
      // SL field update.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(BuildErfMaskenFIELD_MWST_TableAndInsertData));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.UpdateTable_GRUPPE_Set_GROUPTYPE_MYSQL)));


      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate((this.Insert_BU_Feld_DTV_Split_Erf)));


      // UpdateMYSQL_SYS_BU_MAN_Tables comes first. AlterTable_WFINVITEDUSERS_Add_Label1Column and
      // Add_Label2Column follow it, with every earlier WFInvitedUser entry ahead of them.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateMYSQL_SYS_BU_MAN_Tables));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_WFINVITEDUSERS_Add_Label1Column));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_WFINVITEDUSERS_Add_Label2Column));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_KI_TAGS_Table));

      // UpdateErfMaskenGarlaTix_ADD_HM_WF_Bel is one of the later mask updates.
      // UpdateErfMasken_GarlaTix_UPDATE_SLBU and the two BuildErfMaskenGarlaTix missing-field
      // entries come after it.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateErfMaskenGarlaTix_ADD_HM_WF_Bel));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_DTV_CONNECT_LOGGING));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_DTV_COMPANY));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Disable_ARCHIVE_ON_FETCH_WORKFLOW_IF_SBA_SET));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateErfMasken_GarlaTix_UPDATE_SLBU));

      // ProcessType sequence. The column is added to both history tables, then each table's
      // Set_ProcessType update runs in the same table order, so both add entries come before both
      // set entries.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_HISTORY_Add_ProcessType));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_WF_ARC_HISTORY_Add_ProcessType));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateTable_SYS_DMS_HISTORY_Set_ProcessType));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateTable_SYS_WF_ARC_HISTORY_Set_ProcessType));

      // CreateTable_SYS_DOWNLOADABLE_CONTENTS comes before
      // AlterTable_SYS_DOWNLOADABLE_CONTENTS_add_UNSEEN_BY_USER.
      // AlterTable_SYS_DMS_HEFT_Add_DUPL_ID sits between them.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_DOWNLOADABLE_CONTENTS));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_HEFT_Add_DUPL_ID));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DOWNLOADABLE_CONTENTS_add_UNSEEN_BY_USER));

      // BuildErfMaskenGarlaTix_AddMissingFields comes directly before
      // BuildErfMaskenGarlaTix_UpdateMissingFields.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(BuildErfMaskenGarlaTix_AddMissingFields));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(BuildErfMaskenGarlaTix_UpdateMissingFields));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_SYS_MAPPEN_Add_ERROR_FLAG));

      // CreateTable_SYS_CHAIN_DOCUMENTS comes before
      // AlterTable_AddColumn_SYS_CHAIN_DOCUMENTS_Add_ERSTELLER. The ARC create and update pair is
      // added later.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_CHAIN_DOCUMENTS));

      // Second of three INSERT_UPDATE_SYSPARA_CapExtJobFunctionDefNames entries. The base one came
      // earlier and the WebExportXml variant comes later.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(INSERT_UPDATE_SYSPARA_CapExtJobFunctionDefNames_AddFiles));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_SYS_MAPPEN_Add_INFO));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(INSERT_UPDATE_SYSPARA_CapExtJobFunctionDefNames_WebExportXml));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_AddColumn_SYS_CHAIN_DOCUMENTS_Add_ERSTELLER));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTableSYS_KONTEN_VORSCHLAG_BUCHUNGS_ART));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_ARC_DELETED_DOCS_LOG));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_WFESCALATIONS_AddColumn_EXECUTE_ON_STATE_FINISHED));

      // CryptXOMLFiles is added between the escalation column entry and the GROUPTYPE drop and
      // re-add pair.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CryptXOMLFiles));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_GRUPPE_DropColumn_GROUPTYPE));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_GRUPPE_ReAddGROUPTYPE));

      // CAN_RECEIVE_REDIRECT and CAN_WORK_AS_DEPUTY columns, each added first for Gruppe and then
      // for Benutzer.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_Gruppe_Add_CAN_RECEIVE_REDIRECT));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_BENUTZER_AddColumn_CAN_RECEIVE_REDIRECT));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_Gruppe_Add_CAN_WORK_AS_DEPUTY));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_Benutzer_Add_CAN_WORK_AS_DEPUTY));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateWFEscalationsMYSQL));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_SAMMEL_EMAIL_Add_IS_NOTIFICATION_MAIL));

      // CreateTable_SYS_CHAIN_DOCUMENTS_ARC comes immediately before
      // UpdateTable_SYS_CHAIN_DOCUMENTS_ARC.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_CHAIN_DOCUMENTS_ARC));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateTable_SYS_CHAIN_DOCUMENTS_ARC));

      // AlterTable_MANDANTEN_Add_DATEV_UO_INTERN_MANDNR comes directly before
      // UpdateTable_MANDANTEN_Column_DATEV_UO_INTERN_MANDNR.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_MANDANTEN_Add_DATEV_UO_INTERN_MANDNR));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(UpdateTable_MANDANTEN_Column_DATEV_UO_INTERN_MANDNR));

      // AlterTable_SYS_DMS_JOBS_AddTryCount comes before
      // AlterTable_SYS_DMS_JOBS_AddTryCountTimeStamp. These are the last SYS_DMS_JOBS entries in
      // the list.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_JOBS_AddTryCount));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_JOBS_AddTryCountTimeStamp));

      // Collective-mail entries. The escalation column comes first, then the IS_ESCALATION_MAIL
      // column, then AlterTable_SYS_SAMMELMAIL_UpdatePK, placed last of the three.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_WFNOTIFY_ESCALATION_AddColumn_EXECUTE_AS_SAMMELMAIL));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_SAMMELMAIL_AddColumn_IS_ESCALATION_MAIL));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_SAMMELMAIL_UpdatePK));

      // GMI_API_KEY columns for BENUTZER and MANDANTEN, then GMI_WORKFLOW for MANDANTEN.
      // AlterTable_MANDANTEN_Change_GMI_API_KEY follows these.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_BENUTZER_Add_GMI_API_KEY));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_MANDANTEN_Add_GMI_API_KEY));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_MANDANTEN_Add_GMI_WORKFLOW));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_MANDANTEN_Change_GMI_API_KEY));

      // Create_SYS_GET_MYINVOICE_DOWNLOADED and Create_SYS_GET_MYINVOICE_UPLOADED come before the
      // COMP_ID alterations, which name the tables as SYS_GETMYINVOICE_UPLOADED and
      // SYS_GETMYINVOICE_DOWNLOADED. Create_SYS_GMI_MANDANT_COMPANIES is added between the two
      // pairs.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_GET_MYINVOICE_DOWNLOADED));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_GET_MYINVOICE_UPLOADED));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_DMS_HEFT_Add_GMI_UID));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(Create_SYS_GMI_MANDANT_COMPANIES));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_GETMYINVOICE_UPLOADED_ADD_COMP_ID));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(AlterTable_SYS_GETMYINVOICE_DOWNLOADED_ADD_COMP_ID));

      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_JOB_DEF));

      // Four POP3 tables (accounts, mail mapping, message log and polling) are added one after
      // another as the last entries in the list. A step appended after them lands at the end, with
      // every existing index unchanged.
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_POP3_ACCOUNTS));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_POP3_MAIL_MAPPING));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_POP3_MESSAGE_LOG));
      this._delList.Add(new CL1_UID_Updater.CL1UIDUpdateFunctionDelegate(CreateTable_SYS_POP3_POLLING));

      // Runs after the list is complete. Version.ToString yields the dotted
      // major.minor.build.revision form, so the result is the prefix followed by that text.
      // GetExecutingAssembly returns the assembly containing this code, not the one that called
      // it.
      this._sCategory = string.Format("Unides Update {0}", Assembly.GetExecutingAssembly().GetName().Version);
    }
  }
}
