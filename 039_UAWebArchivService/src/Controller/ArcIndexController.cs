/*
 * Serves read-only archive index data over HTTP for one document given by its UID: its workflow
 * history, its index field values and the layout of its index fields. Each action first checks the
 * caller against the document through WebIndexAccess. GetDocWFHistorie answers a failed check with
 * 401, while the other two answer with 200 and an ObservableResult that carries an error.
 * GetIndexFieldData calls GetIndexFieldDefinition in-process to learn which SYS_SUCHTAB columns to
 * read and which names to return them under. All database work goes through ODBC connections built
 * from the connection string in the global machine settings.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Results;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.Archiv.AROFieldFunction;
using UAManagement.ArcView;
using UAManagement.Fibu;
using UAManagement.Helpers;
using UArchivCommonHelpers.LockHelpers;
using UAWebCommon.Helpers;
using UAWebCommon.IndexAccess;
using UAWebCommon.Models;
using Dralalio;
using Dralalio.Common;
using Dralalio.UACommon.ExtendedDocIndex;
using UnivAkteHttpHelper.Exceptions;

namespace UAWebArchivService.Controller
{
    /// <summary>
    /// Controller responsible for archive index management.
    /// </summary>
    [RoutePrefix("api/arc/ArcIndex")]
    [Authorize(Roles = "members, deep_link_arc_view")]
    public class ArcIndexController : ApiController
    {

        /// <summary>
        /// Returns the document's history entries from Archive.GetDmsHistoryExt, wrapped in an
        /// ObservableResult.
        /// </summary>
        [HttpGet]
        [Route("getDocWFHistorie")]
        public IHttpActionResult GetDocWFHistorie( string docUID )
        {
            if ( !WebIndexAccess.GetArcIndexAccess().Authorize( User, docUID, OAuthSettings.GetSecretIDBase64() ) )
                return Unauthorized();

            ObservableResult<CWFHistoryEntry[]> result = new ObservableResult<CWFHistoryEntry[]>( true );

            MachineSettings set = MachineSettings.GetGlobalSettings();
            using ( OdbcConnection con = new OdbcConnection( set.BaseSystemContext.ConContext.ConnStrUD ) )
            {
                con.Open();
                result.ResultObject = Archive.GetDmsHistoryExt( docUID, set.BaseSystemContext.ConContext.ConnStrUD );
            }

            return Ok( result );
        }

        /// <summary>
        /// Returns the document's index values as name/value pairs, together with the object from
        /// SysBuMain.GetFromArc, in one CapIndexInfoObjects. Any exception on the way becomes a
        /// 500, including one raised by the nested definition call.
        /// </summary>
        [HttpGet]
        [Route("GetIndexFieldData")]
        public IHttpActionResult GetIndexFieldData( string docUID )
        {
            ObservableResult<CapIndexInfoObjects> result = new ObservableResult<CapIndexInfoObjects>( true );
            WebIndexAccess webAccess = WebIndexAccess.GetArcIndexAccess();
            if ( !webAccess.Authorize( User, docUID, OAuthSettings.GetSecretIDBase64() ) )
            {
                result.Error = new CManageError( "Unauthorized" );
                return Ok( result );
            }

            CapIndexInfoObjects obj = new CapIndexInfoObjects();
            List<StringKeyValuePaarInfo> indexPaar = new List<StringKeyValuePaarInfo>();
            
            MachineSettings set = MachineSettings.GetGlobalSettings();
            // From here on the queries use webAccess.DocUID rather than the docUID argument.
            CapIndexCollection ds = new CapIndexCollection( set.BaseSystemContext, webAccess.DocUID, true );
            try
            {
                ( (IExtendedDocIndex)ds ).Load( );
                using ( OdbcConnection con = new OdbcConnection( set.BaseSystemContext.ConContext.ConnStrUD ) )
                {
                    con.Open();

                    ObservableResult<FeldInfo[]>? fieldInfos = null;
                    try
                    {
                        // Reuses the field-definition action in-process. Field metadata comes only
                        // from an OkNegotiatedContentResult, and an ExceptionResult is passed on
                        // as a 500.
                        var result1 = GetIndexFieldDefinition( webAccess.DocUID );

                        if ( result1 is OkNegotiatedContentResult<ObservableResult<FeldInfo[]>> okResult )
                        {
                            fieldInfos = okResult.Content;
                        }
                        else if ( result1 is ExceptionResult exResult )
                        {
                            return InternalServerError( exResult.Exception );
                        }
                    }
                    catch ( Exception ex )
                    {
                        return InternalServerError( ex );
                    }


                    // Reads the document's single SYS_SUCHTAB row with all its columns. It adds an
                    // AROEXT column that joins the BESCHR values of ARCHIVE, REGALE and ORDNER
                    // with colons, so values X, Y and Z give "X:Y:Z".
                    OdbcCommand cmdOneRow = new OdbcCommand( @"SELECT *,  ARCHIVE.BESCHR + ':' + REGALE.BESCHR + ':' + ORDNER.BESCHR as AROEXT
 FROM SYS_SUCHTAB 
join ORDNER ON SYS_SUCHTAB.ARO = ORDNER.ARO
join ARCHIVE on ORDNER.ANAME = ARCHIVE.ANAME
join REGALE on REGALE.RNAME = ORDNER.RNAME
where SYS_SUCHTAB.UID_THIS = ?", con );
                    cmdOneRow.Parameters.AddWithValue( "", webAccess.DocUID );

                    using ( OdbcDataReader reader = cmdOneRow.ExecuteReader() )
                    {
                        // If no row matches, indexPaar stays empty and the response carries an
                        // empty DocIndexInfos array.
                        if ( reader.Read() )
                        {
                            // Each field's INDEX_BEZ names a column of the row, and that column's
                            // value is returned under the field's Name. If the row lacks such a
                            // column, the reader indexer throws and the outer catch turns this
                            // into a 500.
                            foreach ( var item in fieldInfos.ResultObject!)
                            {
                                string value = reader[item.INDEX_BEZ].ToString()!;
                                StringKeyValuePaarInfo info = new StringKeyValuePaarInfo()
                                {
                                    DicKey = item.Name,
                                    DicValue = value
                                };

                                indexPaar.Add( info );
                            }

                            // The AROEXT pair is added after all field pairs, so it is always the
                            // last entry.
                            string sRechebereichInfo = reader["AROEXT"].ToString()!;
                            StringKeyValuePaarInfo infoRB = new StringKeyValuePaarInfo()
                            {
                                DicKey = "AROEXT",
                                DicValue = sRechebereichInfo
                            };

                            indexPaar.Add( infoRB );
                        }
                    }

                    // Runs on the same open connection after the reader has been disposed.
                    obj.BuMainInfoBase = SysBuMain.GetFromArc( webAccess.DocUID, con );
                }

                obj.DocIndexInfos = indexPaar.ToArray();

                result.ResultObject = obj;

            }
            catch ( Exception e )
            {
                return InternalServerError( e );
            }

            return Ok( result );
        }

        /// <summary>
        /// Builds the layout of every index field for the document's ARO: type, labels and a
        /// position scaled by 1.2.
        /// </summary>
        [HttpGet]
        [Route("GetIndexFieldDefinition")]
        public IHttpActionResult GetIndexFieldDefinition( string docUID )
        {
            ObservableResult<FeldInfo[]> result = new ObservableResult<FeldInfo[]>( true );
            if ( !WebIndexAccess.GetArcIndexAccess().Authorize( User, docUID, OAuthSettings.GetSecretIDBase64() ) )
            {
                result.Error = new CManageError( "Unauthorized" );
                return Ok( result );
            }

            List<FeldInfo> infos = new List<FeldInfo>();
            try
            {
                var set = MachineSettings.GetGlobalSettings();

                // Stays empty when the UID has no SYS_SUCHTAB row, and the field list is then
                // requested for an empty ARO.
                string szAro = string.Empty;
                bool bHasAppendedFields = false;
                using ( OdbcConnection con = new OdbcConnection( set.BaseSystemContext.ConContext.ConnStrUD ) )
                {
                    con.Open();
                    // This flag decides below whether appended fields are placed beneath the
                    // document's own fields.
                    bHasAppendedFields = SystemContextVarHelper.GetAppendedFieldsInMaskFlag( con );

                    OdbcCommand cmdOneRow = new OdbcCommand( "" , con );
                    cmdOneRow.CommandText = "select ARO from SYS_SUCHTAB where UID_THIS=?";
                    cmdOneRow.Parameters.AddWithValue( "", docUID );

                    using ( OdbcDataReader reader = cmdOneRow.ExecuteReader() )
                        if ( reader.Read() )
                            szAro = reader[ "ARO" ].ToString()!;

                }

                // OwnFieldsFirst puts the ARO's own fields ahead of the appended ones.
                List<Feldbeschreibung> desc = CAROFieldHelpers.GetFildsDescriptionListSorted( szAro, set.BaseSystemContext.ConContext.ConnStrUD, false, UAManagement.Archiv.AROFieldFunction.CAROFieldHelpers.FieldSelectType.OwnFieldsFirst );
                int iYOffset = 0;
                // The offset is the largest ye among fields with Appended_Flag 0. If no such field
                // exists, Max throws and the action returns a 500.
                if ( bHasAppendedFields )
                    iYOffset = desc.Where( y => y.Appended_Flag == 0 ).Select( x => x.ye ).Max();

                double dFaktor = 1.2;

                foreach ( Feldbeschreibung d in desc )
                {
                    FeldInfo info = new FeldInfo();
                    info.APPENDED_FLAG = d.Appended_Flag;
                    info.ARO = szAro;
                    info.ART = d.art;
                    info.BESCHREIBUNG = d.szBeschreibung;
                    info.DESCRIPTION_LIST_ENTRIES = d.DescriptionListItems;
                    info.EXT_ART = d.ExtArt;
                    info.Id = d.ID;
                    info.INDEX_BEZ = d.InternName!;
                    info.INFO = d.szInfo;
                    info.Name = d.szName;
                    info.Label = d.szName;
                    info.TAG = d.szName;

                    // Each x coordinate is scaled by 1.2, reduced by just under 2, then truncated
                    // toward zero: an xa of 10 scales to 12 and ends as 10.
                    info.XA = (int)( d.xa * dFaktor - 1.9999999999999996 );
                    info.XE = (int)( d.xe * dFaktor - 1.9999999999999996 );

                    // Appended fields move down by the scaled offset, and each part is truncated
                    // on its own. A ya of 20 with an offset of 100 gives 24 + 120 = 144.
                    if ( bHasAppendedFields && info.APPENDED_FLAG == 1 ) // YA und YE additiv berechnen
                    {
                        info.YA = (int)( d.ya * dFaktor ) + (int)( iYOffset * dFaktor );
                        info.YE = (int)( d.ye * dFaktor ) + (int)( iYOffset * dFaktor );
                    }
                    else
                    {
                        // Own fields, and every field when the flag is off, keep their scaled y
                        // values with no offset.
                        info.YA = (int)( d.ya * dFaktor );
                        // For fields with EXT_ART 5204 the scaled bottom edge is raised by 13
                        // units.
                        if ( info.EXT_ART == 5204 ) // Memo-Feld
                            info.YE = (int)( d.ye * dFaktor ) - 13; // ein fix
                        else
                            info.YE = (int)( d.ye * dFaktor );
                    }

                    infos.Add( info );
                }

                // The array keeps the order of desc, with own fields first.
                result.ResultObject = infos.ToArray();
            }
            catch ( Exception e )
            {
                // Failures while reading the database or building the list come back as a 500
                // rather than an ObservableResult error.
                return InternalServerError( e );
            }

            return Ok( result );
        }
    }
}
