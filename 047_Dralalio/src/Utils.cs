using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using Dralalio;

namespace Dralalio
{
    #region public Enums


    /// <summary>
    /// DataContractSerializer sends only members marked EnumMember, by name; a value without the
    /// attribute fails when sent, and a rename breaks peers using the old name.
    /// </summary>
    [DataContractAttribute]
    public enum MonitoringDirStatus
    {
        [EnumMember()]
        NONE,
        [EnumMember()]
        OK,
        [EnumMember()]
        UNAUTHORIZED_ACCESS,
        [EnumMember()]
        NOT_EXISTS
    }

    /// <summary>
    /// Sort direction per column in WithCustomOrder.
    /// </summary>
    public enum SORT_ORDER
    {
        ASC,
        DESC
    }
    #endregion
}



namespace Dralalio
{
    #region Helper Intefaces and Classes


    /// <summary>
    /// null_ carries an underscore because null is a C# keyword.
    /// </summary>
    public enum SqlOperatorStr
    {
        startswith,
        contains,
        endswith,
        equals,

        empty,
        notEmpty,
        null_,
        notNull,
        doesnotequal,
        doesnotcontain
    }

    public enum SqlOperatorNum
    {
        equals,
        lessthanorequalto,
        greaterthanorequalto
    }

    /// <summary>
    /// Order differs from SqlOperatorNum: lessthanorequalto is 2 here but 1 there, so casting one
    /// enum to the other swaps the operators.
    /// </summary>
    public enum SqlOperatorDate
    {
        equals,
        greaterthanorequalto,
        lessthanorequalto
    }

    public enum SqlConjunction
    {
        AND,
        OR
    }
    #region Workflow

    /// <summary>
    /// All enumerated Bits are unique.
    /// </summary>
    public enum WorkflowProcessType
    {
        /// <summary>
        /// No Flags attribute: Approved | Perusal is 0x5, and its ToString() gives "5" rather than
        /// member names. A new value needs the next free bit, 0x00002000.
        /// </summary>
        None                = 0x0000000,
        /// <summary>
        /// User Approves/Release the Processeingtask.
        /// </summary>
        Approved            = 0x00000001,
        /// <summary>
        /// User Reject the Documents.
        /// </summary>
        Reject              = 0x00000002,
        /// <summary>
        /// Perusal the files
        /// </summary>
        Perusal             = 0x00000004,
        /// <summary>
        /// Add Files and Fileversions
        /// </summary>
        AddFile             = 0x00000008,
        /// <summary>
        /// Delete Files, Fileversions
        /// </summary>
        DeleteFile          = 0x00000010,
        /// <summary>
        /// Redirect the Worklowprocessstep
        /// </summary>
        Redirect            = 0x00000020,
        /// <summary>
        /// Postback the Workflowprocessstep
        /// </summary>
        Postback            = 0x00000040,
        /// <summary>
        /// Note added from User
        /// </summary>
        UserNote            = 0x00000080,
        /// <summary>
        /// When WF is Fetched
        /// </summary>
        WFStarted           = 0x00000100,
        /// <summary>
        /// When WF Step Fetched
        /// </summary>
        WFFetched           = 0x00000200,
        /// <summary>
        /// Note is System created.
        /// </summary>
        SystemNote          = 0x00000400,
        /// <summary>
        /// User specific Step
        /// </summary>
        Custom              = 0x00000800,
        /// <summary>
        /// User Inquiry on Workflow - not bidirectional.
        /// </summary>
        Inquiry             = 0x00001000
    }
    #endregion
    #endregion
}

namespace Dralalio
{
    #region Helper Interface

    /// <summary>
    /// Each AddCondition returns the same column builder for chaining; EndColumnCondition goes back
    /// to add further columns or to Complete.
    /// </summary>
    public interface IColumnCondition
    {
        IColumnCondition AddCondition(SqlConjunction conjunction, SqlOperatorDate op, DateTime value);

        IColumnCondition AddCondition(SqlConjunction conjunction, SqlOperatorNum op, int value);

        IColumnCondition AddCondition(SqlConjunction conjunction, SqlOperatorNum op, double value);

        IColumnCondition AddCondition(SqlConjunction conjunction, SqlOperatorStr op, string value);

        ICompleteCondition EndColumnCondition();
    }

    public interface ICompleteCondition
    {

        IColumnCondition BeginColumnCondition(string columName);

        ICompleteCondition SetSimpleFilterExpr(Dictionary<string, string> simpleFieldsFilter);

        ILimitExtendedBuilder Complete();
    }

    public interface ICompletePagingSearchBuilder
    {
        ArcResultDataView MoveToPage(int pageIdx);
    }

    public interface ICompleteSearchBuilder
    {
        ArcResultDataView Execute();
    }

    public interface IFilterExtendedBuilder
    {
        /// <summary>
        /// Paging and limit are exclusive: each returns a different final builder with its own run
        /// method.
        /// </summary>
        ICompletePagingSearchBuilder WithPaging(int pageSize);
        ICompleteSearchBuilder WithLimit(int limit);
        ICompleteSearchBuilder WithNoLimit();
    }

    public interface ILimitExtendedBuilder
    {
        /// <summary>
        /// Returns void, so it does not advance the chain; a sort method must still follow.
        /// </summary>
        void SetFilter(Dictionary<string, string> simpleFilter, NameValueCollection complexFilter);

        /// <summary>
        /// Applies the user sorting (if completely set) or standard sorting (if not all set).
        /// </summary>
        /// <returns></returns>
        IFilterExtendedBuilder WithCustomOrder(Dictionary<string, SORT_ORDER> customSort);
        
       /// <summary>
        /// Apply the standard sort order for UV-Search. (NB), DOKG, AR0B, DODA, UVNR
        /// NB : UV_DRALALIO.UVNAUGENB if not 0
        /// DOKG   : Customer part number
        /// AR0B   : Customer Invoice number
        /// DODA   : Customer Invoice Date
        /// UVNR   : internal uv_dralalioe file number
        /// </summary>
        /// <returns></returns>
        IFilterExtendedBuilder WithUVStdOrder();
    }

    public interface IResultColumnExtendedBuilder
    {
        IResultColumnExtendedBuilder WithGlobalFilterOption(bool? showFibuDeleted, bool? lastYearLimit, bool? searchRevision);
        
        /// <summary>
        /// Query will not translate any  Column-Filter 
        /// </summary>
        /// <param name="simpleFieldsFilter"></param>
        /// <returns></returns>
        ILimitExtendedBuilder WithSimpleFilterExpr(Dictionary<string, string> simpleFieldsFilter);

        /// <summary>
        /// Query with NameValue dictionary with simpleFilterExpr="Column1:filter*,Column2:filter*,..."
        /// </summary>
        /// <param name="complexFilterExpr"></param>
        /// <returns></returns>
        ILimitExtendedBuilder WithComplexFilterExpr(NameValueCollection complexFilterExpr);


        /// <summary>
        /// Leads to per-column conditions instead of a ready filter; Complete returns to the sort
        /// step.
        /// </summary>
        ICompleteCondition WithConditionBuilder();

        ILimitExtendedBuilder WithNoFilter();
    }

    /// <summary>
    /// Return types fix the call order: columns, then filter, then sort, then limit or paging, then
    /// Execute or MoveToPage. Skipped steps fail at compile time.
    /// </summary>
    public interface ISearchBuilder
    {
        ISearchBuilder WithSystemColumns(UAManagement.Archiv.UV_SYSFIELDS? systemFields);
        
        /// <summary>
        /// key/value pair with name of the column and Sqlfunctionname (e.g. Verlaufsnummer:count)
        /// </summary>
        /// <param name="summeriesExpr"></param>
        /// <returns></returns>
        ISearchBuilder WithSummeryColumns(NameValueCollection summeriesExpr);

        IResultColumnExtendedBuilder WithColumnsProfile(string columnProfileName);

        IResultColumnExtendedBuilder WithCustomColumns(string[] columnNames);

        /// <summary>
        /// Query will include all Columns from UV_ColumnConfiguration
        /// </summary>
        /// <returns></returns>
        IResultColumnExtendedBuilder WithAllCustomColumns();

        IResultColumnExtendedBuilder WithNoCustomColumns();
    }
    #endregion
}
