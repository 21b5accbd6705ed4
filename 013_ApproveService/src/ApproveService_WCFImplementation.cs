/*
 * Builds approval workflows and answers lookups for them, using an ODBC connection opened from
 * `_sysContext.Data.DBContext.ConnStrUD` and files under `_serverConfig.WorkflowDir`. The lookup
 * methods read active users and groups, and some of them leave out the entries already invited to
 * a given workflow instance. Two generator methods take a XAML template line by line and expand
 * marker lines using format strings from WFGENERATEDEFS. They write the result as a new file in
 * the workflow directory, and only after that write succeeds do they insert a WFPOOL row naming
 * the file. Workflow abort handling updates the job record, cleans invited aliases and frees
 * instance data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.IO;
using System.Activities;
using System.Activities.Debugger;
using System.Activities.Expressions;
using System.Activities.Statements;
using System.Runtime;
using System.Runtime.DurableInstancing;
using System.Activities.Hosting;
using System.Activities.DurableInstancing;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Security;
using WELTADOR.ServiceBase;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Diagnostics;
using common_cs;
using UAManagement;
using UAManagement.Helpers;
using UAManagement.Logging;
using UAManagement.Server;
using UAManagement.WorkflowManagment;
using Dralalio;
using common_cs.WFJobManagment;
using Dralalio.Context;
using Dralalio.WFActivities;
using Dralalio.WFActivities.Activities;
using UAServiceDS;
using Types;
using UAManagement.ExceptionManagement;
using Ionic.Zip;
using Dralalio.DB;

namespace ApproveService
{
	public partial class ApproveService : IApproveService, IUniarchServiceBase, IDisposable
    {
		#region Approve

		#region ITEF-Server interface implementation
		/// <summary>
		/// Works in two passes over one connection. It first collects the invited entries of this
		/// instance that are not groups, then lists all active users ordered by NAME and skips any
		/// whose KUERZEL is among the collected ones.
		/// </summary>
		public ArchivUser[] GetAvailableAliasArchivUser( string sWFInstanceId )
		{
			PrintInfo( new StackTrace() );
			List<ArchivUser> lUsers = new List<ArchivUser>();
			List<string> lInvitedUser = new List<string>();
			// get all invited user
			OdbcConnection con = new OdbcConnection( _sysContext.Data.DBContext.ConnStrUD );
			try
			{
				con.Open();
			}
			catch( Exception )
			{
				// If the connection cannot be opened, the result is an empty array rather than an
				// exception, so callers see the same thing as "no users".
				return lUsers.ToArray();
			}
			using( OdbcCommand cmd = new OdbcCommand( "",con ) )
			{
				// Entries starting with "G:" are group invitations and are left out here. The ODBC
				// "?" placeholder is bound by position, so the parameter name passed to
				// AddWithValue is not used.
				cmd.CommandText = "select KUERZEL from WFINVITEDUSER where KUERZEL not like 'G:%' and WF_INSTANCEID=?";
				cmd.Parameters.AddWithValue( "",sWFInstanceId );
				using( OdbcDataReader invitedReader = cmd.ExecuteReader() )
				{
					while( invitedReader.Read() )
					{
						lInvitedUser.Add( invitedReader[ "KUERZEL" ].ToString() );
					}
				}
			}

			// By this point the using block has disposed the invited-user reader, so only this
			// reader is open on the shared connection.
			OdbcCommand command = new OdbcCommand( "",con );
			command.CommandText = "SELECT KUERZEL,NAME, EMAIL FROM BENUTZER where INAKTIV = 0 ORDER BY NAME";
			OdbcDataReader dr = command.ExecuteReader();
			while( dr.Read() )
			{
				// Find returns null when no invited entry equals this KUERZEL, which makes
				// IsNullOrEmpty true and the user gets listed. The match is exact and
				// case-sensitive.
				if( string.IsNullOrEmpty( lInvitedUser.Find( delegate( string c )
				{
					return c.Equals( dr[ "KUERZEL" ].ToString() );
				} ) ) )
				{
					// Fullname puts the name first and the abbreviation in parentheses, so KUERZEL
					// "ab" with NAME "Anna" becomes "Anna (ab)".
					lUsers.Add( new ArchivUser()
					{
						Kuerzel = dr[ "KUERZEL" ].ToString(),
						Name = dr[ "NAME" ].ToString(),
						Fullname = string.Format( "{1} ({0})",dr[ "KUERZEL" ].ToString(),dr[ "NAME" ].ToString() ),
						Checked = false,
						EMail = dr[ "EMAIL" ].ToString()
					} );
				}
			}
			if( !dr.IsClosed )
			{
				dr.Close();
			}
			if( con.State == ConnectionState.Open )
			{
				con.Close();
			}
			return lUsers.ToArray();
		}

		/// <summary>
		/// Lists every active user ordered by NAME, built the same way as in
		/// GetAvailableAliasArchivUser but with no invitation filter. It returns an empty array
		/// when the connection fails.
		/// </summary>
		public ArchivUser[] GetArchivUser()
		{
			PrintInfo( new StackTrace() );
			List<ArchivUser> lUsers = new List<ArchivUser>();
			OdbcConnection con = new OdbcConnection( _sysContext.Data.DBContext.ConnStrUD );
			try
			{
				con.Open();
			}
			catch( Exception )
			{
				return lUsers.ToArray();
			}
			OdbcCommand command = new OdbcCommand( "",con );
			command.CommandText = "SELECT KUERZEL,NAME, EMAIL FROM BENUTZER where INAKTIV=0 ORDER BY NAME";
			OdbcDataReader dr = command.ExecuteReader();
			while( dr.Read() )
			{
				lUsers.Add( new ArchivUser()
				{
					Kuerzel = dr[ "KUERZEL" ].ToString(),
					Name = dr[ "NAME" ].ToString(),
					Fullname = string.Format( "{1} ({0})",dr[ "KUERZEL" ].ToString(),dr[ "NAME" ].ToString() ),
					Checked = false,
					EMail = dr[ "EMAIL" ].ToString()
				} );
			}
			if( !dr.IsClosed )
				dr.Close();
			if( con.State == ConnectionState.Open )
			{
				con.Close();
			}
			return lUsers.ToArray();
		}

		/// <summary>
		/// Lists active groups ordered by NAME. Description goes into Beschreibung, and Fullname is
		/// simply the group name.
		/// </summary>
		public ArchivGroup[] GetArchivGroups()
		{
			PrintInfo( new StackTrace() );
			List<ArchivGroup> lGruppen = new List<ArchivGroup>();
			OdbcConnection con = new OdbcConnection( _sysContext.Data.DBContext.ConnStrUD );
			try
			{
				con.Open();
			}
			catch( Exception )
			{
				return lGruppen.ToArray();
			}
			OdbcCommand command = new OdbcCommand( "",con );
			// Leaves out names matching the LIKE pattern 'Auto_%' except 'Auto_Anlage', and also
			// the two named system groups and inactive rows.
			command.CommandText = "SELECT NAME, BESCHR FROM GRUPPE where  (NAME Not like 'Auto_%' or name like 'Auto_Anlage' ) and  (NAME <> 'Original-Leser' and NAME <> 'Archivierte Jobs') and INAKTIV=0 ORDER BY NAME";
			OdbcDataReader dr = command.ExecuteReader();
			while( dr.Read() )
			{
				lGruppen.Add( new ArchivGroup()
				{
					Name = dr[ "NAME" ].ToString(),
					Beschreibung = dr[ "BESCHR" ].ToString(),
					Fullname = dr[ "NAME" ].ToString(),
					Checked = false
				} );
			}
			if( !dr.IsClosed )
				dr.Close();
			if( con.State == ConnectionState.Open )
			{
				con.Close();
			}
			return lGruppen.ToArray();
		}

		/// <summary>
		/// The group counterpart of GetAvailableAliasArchivUser. Invited groups are the
		/// WFINVITEDUSER rows whose KUERZEL carries the "G:" prefix, and those are removed from the
		/// filtered group list.
		/// </summary>
		public ArchivGroup[] GetAvailableAliasArchivGroups( string sWFInstanceId )
		{
			PrintInfo( new StackTrace() );
			List<ArchivGroup> lGroups = new List<ArchivGroup>();
			List<string> lInvitedGroup = new List<string>();
			// get all invited group
			OdbcConnection con = new OdbcConnection( _sysContext.Data.DBContext.ConnStrUD );
			try
			{
				con.Open();
			}
			catch( Exception )
			{
				return lGroups.ToArray();
			}
			using( OdbcCommand cmd = new OdbcCommand( "",con ) )
			{
				cmd.CommandText = "select KUERZEL from WFINVITEDUSER where KUERZEL like 'G:%' and WF_INSTANCEID=?";
				cmd.Parameters.AddWithValue( "",sWFInstanceId );
				using( OdbcDataReader invitedReader = cmd.ExecuteReader() )
				{
					while( invitedReader.Read() )
					{
						// Replace removes "G:" so the value can be compared with GRUPPE.NAME, for
						// example "G:Einkauf" becomes "Einkauf". It removes every occurrence, not
						// only the prefix.
						lInvitedGroup.Add( invitedReader[ "KUERZEL" ].ToString().Replace( "G:","" ) );
					}
				}
			}
			OdbcCommand command = new OdbcCommand( "",con );
			// Same filter as in GetArchivGroups. The embedded line break is just whitespace inside
			// the SQL text.
			command.CommandText = "SELECT NAME, BESCHR FROM GRUPPE where NAME <> 'Original-Leser' and NAME <> 'Archivierte Jobs' and (NAME Not like 'Auto_%' or NAME  like 'Auto_Anlage') and INAKTIV = 0\r\n ORDER BY NAME";
			OdbcDataReader dr = command.ExecuteReader();
			while( dr.Read() )
			{
				if( string.IsNullOrEmpty( lInvitedGroup.Find( delegate( string c )
				{
					return c.Equals( dr[ "NAME" ].ToString() );
				} ) ) )
				{
					lGroups.Add( new ArchivGroup()
					{
						Name = dr[ "NAME" ].ToString(),
						Beschreibung = dr[ "BESCHR" ].ToString(),
						Fullname = dr[ "NAME" ].ToString(),
						Checked = false
					} );
				}
			}
			if( !dr.IsClosed )
				dr.Close();
			if( con.State == ConnectionState.Open )
			{
				con.Close();
			}
			return lGroups.ToArray();
		}

		/// <summary>
		/// Generates a workflow for a mix of ArchivUser and ArchivGroup members and reports the
		/// outcome in IntResult.Result. The codes are 0 for success; -1 for a bad path, an existing
		/// file, a write failure or any unexpected exception; -2 when the database cannot be
		/// opened; -3 for an empty template; and -4 when the WFPOOL insert fails.
		/// </summary>
		public IntResult BuildWFExt( UAMember[] MemberObjects,string sName,object sApprovedReceiver,object sUnApprovedUser,string sModul,int nType,bool bGenerateSplit )
		{
			PrintInfo( new StackTrace() );
			IntResult res = new IntResult();
			res.Result = 0;
			try
			{
				// The file is sName plus ".xaml" under WorkflowDir. A name such as "..\x" resolves
				// outside that directory and is rejected.
				string sFilename = Path.Combine( _serverConfig.WorkflowDir,sName + ".xaml" );
				if( !IsPathInsideDirectory( _serverConfig.WorkflowDir,sFilename ) )
				{
					Console.WriteLine( string.Format( "Ungültiger Dateiname : {0}",sFilename ) );
					res.Result = -1;
					res.Error = new CManageError( string.Format( "Ungültiger Dateiname : {0}",sFilename ) );
					return res;
				}
				// An existing file is never overwritten; that case ends with -1 before any
				// database work.
				if( File.Exists( sFilename ) )
				{
					Console.WriteLine( string.Format( "Dateiname existiert nicht : {0}",sFilename ) );
					res.Result = -1;
					res.Error = new CManageError( string.Format( "Dateiname existiert nicht : {0}",sFilename ) );
					return res;
				}
				OdbcConnection con = new OdbcConnection( _sysContext.Data.DBContext.ConnStrUD );
				try
				{
					con.Open();
				}
				catch( Exception )
				{
					Console.WriteLine( string.Format( "Fehler bei der Datenbankverbindung." ) );
					res.Result = -2;
					res.Error = new CManageError( string.Format( "Fehler bei der Datenbankverbindung." ) );
					return res;
				}
				OdbcCommand command = new OdbcCommand( "",con );
				// Each WFGENERATEDEFS lookup reads only the WERT of the first matching row, and a
				// missing row leaves the string empty. These values are later used as
				// string.Format patterns, so their placeholders must match the arguments passed
				// below.
				command.CommandText = "SELECT * FROM WFGENERATEDEFS WHERE NAME ='VAR'";
				OdbcDataReader dr = command.ExecuteReader();
				string sVaribleFormat = string.Empty;
				if( dr.Read() )
				{
					sVaribleFormat = dr[ "WERT" ].ToString();
				}
				if( !dr.IsClosed ) { dr.Close(); }

				string sApprove = string.Empty;
				command.CommandText = "SELECT * FROM WFGENERATEDEFS WHERE NAME ='GROUP_APPROVE'";
				dr = command.ExecuteReader();
				if( dr.Read() )
				{
					sApprove = dr[ "WERT" ].ToString();
				}
				if( !dr.IsClosed ) { dr.Close(); }

				string sApproveInfo = string.Empty;
				command.CommandText = "SELECT * FROM WFGENERATEDEFS WHERE NAME ='GROUP_KENNTNISNAHME'";
				dr = command.ExecuteReader();
				if( dr.Read() )
				{
					sApproveInfo = dr[ "WERT" ].ToString();
				}
				if( !dr.IsClosed ) { dr.Close(); }

				string sGroupSplit = string.Empty;
				command.CommandText = "SELECT * FROM WFGENERATEDEFS WHERE NAME ='GROUP_SPLIT_INPUT'";
				dr = command.ExecuteReader();
				if( dr.Read() )
				{
					sGroupSplit = dr[ "WERT" ].ToString();
				}
				if( !dr.IsClosed ) { dr.Close(); }

				string sStepInfo = string.Empty;
				// For user members, nType 0 selects the approval sequence and every other value
				// selects the acknowledgement sequence.
				if( nType == 0 ) // freigeber
				{
					command.CommandText = "SELECT * FROM WFGENERATEDEFS WHERE NAME ='APPROVE_SEQUENCE'";
					dr = command.ExecuteReader();
					if( dr.Read() )
					{
						sStepInfo = dr[ "WERT" ].ToString();
					}
					if( !dr.IsClosed ) { dr.Close(); }
				}
				else // kenntnisnehmer
				{
					command.CommandText = "SELECT * FROM WFGENERATEDEFS WHERE NAME ='KENNTNISNAHME_SEQUENCE'";
					dr = command.ExecuteReader();
					if( dr.Read() )
					{
						sStepInfo = dr[ "WERT" ].ToString();
					}
					if( !dr.IsClosed ) { dr.Close(); }
				}

				string sCondition = string.Empty;
				command.CommandText = "SELECT * FROM WFGENERATEDEFS WHERE NAME ='FLOW_DECISION'";
				dr = command.ExecuteReader();
				if( dr.Read() )
				{
					sCondition = dr[ "WERT" ].ToString();
				}
				if( !dr.IsClosed ) { dr.Close(); }

				string sDbStore = string.Empty;
				command.CommandText = "SELECT * FROM WFGENERATEDEFS WHERE NAME ='USER_STORE'";
				dr = command.ExecuteReader();
				if( dr.Read() )
				{
					sDbStore = dr[ "WERT" ].ToString();
				}
				if( !dr.IsClosed ) { dr.Close(); }

				string sUserSplit = string.Empty;
				command.CommandText = "SELECT * FROM WFGENERATEDEFS WHERE NAME ='SPLIT_INPUT'";
				dr = command.ExecuteReader();
				if( dr.Read() )
				{
					sUserSplit = dr[ "WERT" ].ToString();
				}
				if( !dr.IsClosed ) { dr.Close(); }

				string sTemp = string.Empty;

				// In split mode the template comes from a file named in the WFTEMPLATE row with
				// this fixed SYS_ID. Otherwise the template text is the BLANKTEMPLATE value
				// itself.
				if( bGenerateSplit )
				{
					command.CommandText = "SELECT XAML FROM WFTEMPLATE WHERE SYS_ID=?";
					// This parameter stays attached to `command` until Parameters.Clear runs
					// before the INSERT. No other query in between uses parameters.
					command.Parameters.AddWithValue( "","2533a0f47943480ea0b6d72f21e01335" );
					dr = command.ExecuteReader();
					Console.Write( string.Format( "Ermittel Rechnungsprüfungs-Template........." ) );
					string sx = string.Empty;
					if( dr.Read() )
					{
						sx = dr[ "XAML" ].ToString();
						Console.WriteLine( string.Format( "OK" ) );
					}
					Console.WriteLine( string.Format( "XAML : {0}",sx ) );
					// Only the file name part of the stored XAML value is kept and looked up under
					// WorkflowDir\Templates. If that file is missing, sTemp stays empty and the
					// method returns -3.
					sx = Path.GetFileName( sx );
					sx = Path.Combine( _serverConfig.WorkflowDir,"Templates",sx );
					if( File.Exists( sx ) )
					{
						Console.WriteLine( string.Format( "Template Rechnungsprüfung  : {0}",sx ) );
						sTemp = System.IO.File.ReadAllText( sx );
					}
				}
				else
				{
					command.CommandText = "SELECT * FROM WFGENERATEDEFS WHERE NAME ='BLANKTEMPLATE'";
					dr = command.ExecuteReader();
					if( dr.Read() )
					{
						sTemp = dr[ "WERT" ].ToString();

					}
				}
				// Closes whichever reader the chosen branch opened.
				if( !dr.IsClosed ) { dr.Close(); }

				StringBuilder sb = new StringBuilder();
				StringBuilder sargTemplate = new StringBuilder();
				string sArg = string.Empty;
				sArg = sTemp;
				if( string.IsNullOrEmpty( sArg ) )
				{
					Console.WriteLine( string.Format( "Template ist nicht gesetzt." ) );
					res.Result = -3;
					res.Error = new CManageError( string.Format( "Template ist nicht gesetzt." ) );
					return res;
				}
				sargTemplate.Append( sArg );

				bool bIsFirst = true;
				// The template is split on Environment.NewLine. Marker lines are expanded and
				// every other line is copied unchanged, keeping its original indentation.
				foreach( string line in Regex.Split( sargTemplate.ToString(),Environment.NewLine ) )
				{
					string sLineCopy = string.Empty;
					sLineCopy = line.Trim();

					// After the variables opening tag, one declaration per member is emitted. The
					// name is "Result_" plus Identity with spaces removed, so "Max Muster" gives
					// "Result_MaxMuster". The steps and the decision condition must use exactly
					// this name.
					if( sLineCopy.Equals( "<Flowchart.Variables>" ) )
					{
						sb.AppendLine( line );
						foreach( UAMember member in MemberObjects )
						{
							// VAR is formatted with the variable name as {0}.
							sb.AppendLine( string.Format( sVaribleFormat,"Result_" + member.Identity.Replace( " ","" ) ) );
						}
					}
					else if( sLineCopy.StartsWith( "<Parallel" ) )
					{
						sb.AppendLine( line );
						string sStep = string.Empty;
						// The step chosen for each member depends on type and mode. In split mode
						// a user gets the split snippet inserted into sStepInfo and a group gets
						// it inserted into sApprove. Without split a user gets sStepInfo, and a
						// group gets sApprove for nType 0 or sApproveInfo for nType 1. Any group
						// with nType 1 ends up with sApproveInfo, even in split mode.
						foreach( UAMember member in MemberObjects )
						{
							if( bGenerateSplit )
							{
								if( member is ArchivUser ) // nutzer ist eine freigabestelle
								{
									// If the marker is absent, IndexOf returns -1 and Insert
									// throws. The outer catch then turns that into result -1.
									int nIndex = sStepInfo.IndexOf( "<a:Freigabe" );
									string sNew = string.Format( sUserSplit,member.Identity,member.Identity );
									sStep = sStepInfo.Insert( nIndex,sNew );
								}
								else if( member is ArchivGroup )
								{
									int nIndex = sApprove.IndexOf( "<a:GruppenFreigabe" );
									string sNew = string.Format( sGroupSplit,member.Identity,member.Identity );
									sStep = sApprove.Insert( nIndex,sNew );
								}
							}
							// A group whose nType is neither 0 nor 1, outside split mode, keeps
							// whatever sStep held from the previous iteration. That value starts
							// out empty.
							if( member is ArchivGroup )
							{
								if( nType == 0 && !bGenerateSplit )
								{
									sStep = sApprove;
								}
								else if( nType == 1 )
								{
									sStep = sApproveInfo;
								}
							}
							else if( !bGenerateSplit )
							{
								sStep = sStepInfo;
							}
							// In the step format, {0} and {1} both receive Identity with its
							// spaces kept, and {2} receives the result variable name.
							sb.AppendLine( string.Format( sStep,member.Identity,member.Identity,"Result_" + member.Identity.Replace( " ","" ) ) );
						}
					}
					else if( sLineCopy.StartsWith( "<FlowDecision x:Name=\"__ReferenceID1\" Condition=" ) ) // Decision
					{
						// Builds the decision condition from the members' result variables.
						// Members A and B give "Result_A AND Result_B", and a single member gives
						// just its name. With no members at all, sNames[0] throws and the method
						// returns -1.
						string sDecisionName = string.Empty;
						List<string> sNames = new List<string>();
						foreach( UAMember member in MemberObjects )
						{
							sNames.Add( "Result_" + member.Identity.Replace( " ","" ) );
						}
						if( MemberObjects.Length > 1 )
						{
							sDecisionName = string.Join( " AND ",sNames );
						}
						else
						{
							sDecisionName = sNames[ 0 ];
						}
						sb.AppendLine( string.Format( sCondition,sDecisionName ) );
					}
					else if( sLineCopy.StartsWith( "<a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul=" ) ) // Datenbanken ablage
					{
						// The first matching store line becomes the approved store and every later
						// one becomes the rejected store, so the template's order of these lines
						// decides which is which. "*" stands for the SYSTEMVAR.ABSENDER
						// expression. Any other receiver and the module are XML-escaped because
						// they go into XAML attributes.
						if( bIsFirst )
						{
							bIsFirst = false;
							// erste dabnken ablage Genehmigt
							if( sApprovedReceiver.Equals( "*" ) )
							{
								// erste dabnken ablage Genehmigt
								sb.AppendLine( string.Format( sDbStore,SecurityElement.Escape( sModul ),"SYSTEMVAR.ABSENDER","Genehmigt" ) );
							}
							else
							{
								// erste dabnken ablage Genehmigt
								sb.AppendLine( string.Format( sDbStore,SecurityElement.Escape( sModul ),SecurityElement.Escape( sApprovedReceiver.ToString() ),"Genehmigt" ) );
							}
						}
						else // nicht genehmigt
						{
							// The rejected store follows the same "*" rule, applied to
							// sUnApprovedUser.
							if( sUnApprovedUser.Equals( "*" ) )
							{
								sb.AppendLine( string.Format( sDbStore,SecurityElement.Escape( sModul ),"SYSTEMVAR.ABSENDER","Abgelehnt" ) );
							}
							else
							{
								sb.AppendLine( string.Format( sDbStore,SecurityElement.Escape( sModul ),SecurityElement.Escape( sUnApprovedUser.ToString() ),"Abgelehnt" ) );
							}
						}
					}
					else
					{
						sb.AppendLine( line );
					}
				}
				try
				{
					// The file is written before the WFPOOL row is created. A write failure
					// therefore returns -1 with no database row added.
					System.IO.File.WriteAllText( sFilename,sb.ToString() );
				}
				catch( Exception e )
				{
					Console.WriteLine( string.Format( "Fehler beim schreiben der Datei : {0}:\nException : {1}",sFilename,e.ToString() ) );
					res.Result = -1;
					res.Error = new CManageError( string.Format( "Fehler beim schreiben der Datei : {0}",sFilename ) );
					return res;
				}
				// Only split workflows are linked to the fixed template id; all others store an
				// empty TEMPLATE_ID.
				string sTemplateId = string.Empty;
				if( bGenerateSplit )
				{
					sTemplateId = "2533a0f47943480ea0b6d72f21e01335"; // kanzley - rechnungspruefung
				}

				// Clear removes the SYS_ID parameter left over from the template query. The four
				// positional values then follow the column order SYS_ID, TEMPLATE_ID, NAME, XAML.
				command.Parameters.Clear();
				command.CommandText = "INSERT INTO WFPOOL(SYS_ID, TEMPLATE_ID, NAME, XAML) VALUES(?,?,?,?)";
				// The "N" format gives 32 hex digits with no hyphens.
				command.Parameters.AddWithValue( "",System.Guid.NewGuid().ToString("N") );
				command.Parameters.AddWithValue( "",sTemplateId );
				command.Parameters.AddWithValue( "",sName );
				command.Parameters.AddWithValue( "",sName + ".xaml" );
				try
				{
					command.ExecuteNonQuery();
				}
				catch( Exception )
				{
					Console.WriteLine( string.Format( "Fehler beim hinzufügen des generieten Workflows : {0}",sName + ".xaml" ) );
					res.Result = -4;
					res.Error = new CManageError( string.Format( "Fehler beim hinzufügen des generieten Workflows : {0}",sName + ".xaml" ) );
					return res;
				}
				if( con.State == ConnectionState.Open )
				{
					con.Close();
				}
			}
			catch( Exception e )
			{
				// Any exception not handled earlier is logged in full to the console, while only
				// its message goes into the returned error, with result -1.
				Console.WriteLine( string.Format( "Fehler : {0}",e.ToString() ) );
				res.Result = -1;
				res.Error = new CManageError( string.Format( "Fehler : {0}",e.Message ) );
			}
			return res;
		}

		/// <summary>
		/// Does the same generation as BuildWFExt but for plain user abbreviations only, and
		/// returns the code directly. The codes are 0, -1, -2, -3 and -4 with the same meanings.
		/// There is no group handling, and the selected sequence is used for every user.
		/// </summary>
		public int BuildApproveWF( string[] Users,string sName,string sApprovedReceiver,string sUnApprovedUser,string sModul,int nType,bool bGenerateSplit )
		{
			PrintInfo( new StackTrace() );
			try
			{
				// Same path containment and no-overwrite checks as BuildWFExt.
				string sFilename = Path.Combine( _serverConfig.WorkflowDir,sName + ".xaml" );
				if( !IsPathInsideDirectory( _serverConfig.WorkflowDir,sFilename ) )
				{
					Console.WriteLine( string.Format( "Ungültiger Dateiname : {0}",sFilename ) );
					return -1;
				}
				if( File.Exists( sFilename ) )
				{
					Console.WriteLine( string.Format( "Dateiname existiert nicht : {0}",sFilename ) );
					return -1;
				}
				OdbcConnection con = new OdbcConnection( _sysContext.Data.DBContext.ConnStrUD );
				try
				{
					con.Open();
				}
				catch( Exception )
				{
					Console.WriteLine( string.Format( "Konnte die datenbank nicht öffnen." ) );
					return -2;
				}
				OdbcCommand command = new OdbcCommand( "",con );
				// Reads the same definition rows as BuildWFExt, except for the group-specific
				// ones.
				command.CommandText = "SELECT * FROM WFGenerateDefs WHERE NAME ='VAR'";
				OdbcDataReader dr = command.ExecuteReader();
				string sVaribleFormat = string.Empty;
				if( dr.Read() )
				{
					sVaribleFormat = dr[ "WERT" ].ToString();
				}
				if( !dr.IsClosed ) { dr.Close(); }

				string sStepInfo = string.Empty;
				if( nType == 0 ) // freigeber
				{
					command.CommandText = "SELECT * FROM WFGenerateDefs WHERE NAME ='APPROVE_SEQUENCE'";
					dr = command.ExecuteReader();
					if( dr.Read() )
					{
						sStepInfo = dr[ "WERT" ].ToString();
					}
					if( !dr.IsClosed ) { dr.Close(); }
				}
				else // kenntnisnehmer
				{
					command.CommandText = "SELECT * FROM WFGenerateDefs WHERE NAME ='KENNTNISNAHME_SEQUENCE'";
					dr = command.ExecuteReader();
					if( dr.Read() )
					{
						sStepInfo = dr[ "WERT" ].ToString();
					}
					if( !dr.IsClosed ) { dr.Close(); }
				}

				string sCondition = string.Empty;
				command.CommandText = "SELECT * FROM WFGenerateDefs WHERE NAME ='FLOW_DECISION'";
				dr = command.ExecuteReader();
				if( dr.Read() )
				{
					sCondition = dr[ "WERT" ].ToString();
				}
				if( !dr.IsClosed ) { dr.Close(); }

				string sDbStore = string.Empty;
				command.CommandText = "SELECT * FROM WFGenerateDefs WHERE NAME ='USER_STORE'";
				dr = command.ExecuteReader();
				if( dr.Read() )
				{
					sDbStore = dr[ "WERT" ].ToString();
				}
				if( !dr.IsClosed ) { dr.Close(); }

				string sSplit = string.Empty;
				command.CommandText = "SELECT * FROM WFGenerateDefs WHERE NAME ='SPLIT_INPUT'";
				dr = command.ExecuteReader();
				if( dr.Read() )
				{
					sSplit = dr[ "WERT" ].ToString();
				}
				if( !dr.IsClosed ) { dr.Close(); }

				string sTemp = string.Empty;

				if( bGenerateSplit )
				{
					command.CommandText = "SELECT XAML FROM WFTEMPLATE WHERE SYS_ID=?";
					command.Parameters.AddWithValue( "","2533a0f47943480ea0b6d72f21e01335" );
					dr = command.ExecuteReader();
					Console.Write( string.Format( "Ermittel Rechnungsprüfungs-Template........." ) );
					string sx = string.Empty;
					if( dr.Read() )
					{
						sx = dr[ "XAML" ].ToString();
						Console.WriteLine( string.Format( "OK" ) );
					}
					Console.WriteLine( string.Format( "XAML : {0}",sx ) );
					sx = Path.GetFileName( sx );
					sx = Path.Combine( _serverConfig.WorkflowDir,"Templates",sx );
					if( File.Exists( sx ) )
					{
						Console.WriteLine( string.Format( "Template Rechnungsprüfung  : {0}",sx ) );
						sTemp = System.IO.File.ReadAllText( sx );
					}
				}
				else
				{
					command.CommandText = "SELECT * FROM WFGenerateDefs WHERE NAME ='BLANKTEMPLATE'";
					dr = command.ExecuteReader();
					if( dr.Read() )
					{
						sTemp = dr[ "WERT" ].ToString();

					}
				}
				if( !dr.IsClosed ) { dr.Close(); }


				StringBuilder sb = new StringBuilder();
				StringBuilder sargTemplate = new StringBuilder();
				string sArg = string.Empty;
				try
				{
					sArg = sTemp;
				}
				catch( Exception )
				{
					return -3;
				}
				if( string.IsNullOrEmpty( sArg ) )
				{
					Console.WriteLine( string.Format( "Template ist nicht gesetzt." ) );
					return -3;
				}
				sargTemplate.Append( sArg );

				bool bIsFirst = true;
				foreach( string line in Regex.Split( sargTemplate.ToString(),Environment.NewLine ) )
				{
					string sLineCopy = string.Empty;
					sLineCopy = line.Trim();

					if( sLineCopy.Equals( "<Flowchart.Variables>" ) )
					{
						sb.AppendLine( line );
						foreach( string user in Users )
						{
							// Unlike BuildWFExt, the user string is appended as-is with no space
							// removal. Steps and the decision use the same unmodified name.
							sb.AppendLine( string.Format( sVaribleFormat,"Result_" + user ) );
						}
					}
					else if( sLineCopy.StartsWith( "<Parallel" ) )
					{
						sb.AppendLine( line );
						string sStep = string.Empty;
						foreach( string user in Users )
						{
							// In split mode the SPLIT_INPUT snippet, formatted with the user
							// twice, is inserted before the first "<a:Freigabe" of the sequence.
							// If that marker is missing, Insert throws and the method returns -1.
							if( bGenerateSplit )
							{
								int nIndex = sStepInfo.IndexOf( "<a:Freigabe" );
								string sNew = string.Format( sSplit,user,user );
								sStep = sStepInfo.Insert( nIndex,sNew );
							}
							else
							{
								sStep = sStepInfo;
							}
							// {0} and {1} receive the user and {2} receives its result variable.
							sb.AppendLine( string.Format( sStep,user,user,"Result_" + user ) );
						}
					}
					else if( sLineCopy.StartsWith( "<FlowDecision x:Name=\"__ReferenceID1\" Condition=" ) ) // Decision
					{
						string sDecisionName = string.Empty;
						List<string> sNames = new List<string>();
						foreach( string user in Users )
						{
							sNames.Add( "Result_" + user );
						}
						// Same AND-join as in BuildWFExt, and an empty Users array again ends in
						// the outer catch.
						if( Users.Length > 1 )
						{
							sDecisionName = string.Join( " AND ",sNames );
						}
						else
						{
							sDecisionName = sNames[ 0 ];
						}
						sb.AppendLine( string.Format( sCondition,sDecisionName ) );
					}
					else if( sLineCopy.StartsWith( "<a:BenutzerAblage sap:VirtualizedContainerService.HintSize=\"200,22\" Modul=" ) ) // Datenbanken ablage
					{
						// The first store line is the approved store and later ones are the
						// rejected store. "*" maps to SYSTEMVAR.ABSENDER, and other values are
						// XML-escaped.
						if( bIsFirst )
						{
							bIsFirst = false;
							// erste dabnken ablage Genehmigt
							if( sApprovedReceiver.Equals( "*" ) )
							{
								// erste dabnken ablage Genehmigt
								sb.AppendLine( string.Format( sDbStore,SecurityElement.Escape( sModul ),"SYSTEMVAR.ABSENDER","Genehmigt" ) );
							}
							else
							{
								// erste dabnken ablage Genehmigt
								sb.AppendLine( string.Format( sDbStore,SecurityElement.Escape( sModul ),SecurityElement.Escape( sApprovedReceiver ),"Genehmigt" ) );
							}
						}
						else // nicht genehmigt
						{
							if( sUnApprovedUser.Equals( "*" ) )
							{
								sb.AppendLine( string.Format( sDbStore,SecurityElement.Escape( sModul ),"SYSTEMVAR.ABSENDER","Abgelehnt" ) );
							}
							else
							{
								sb.AppendLine( string.Format( sDbStore,SecurityElement.Escape( sModul ),SecurityElement.Escape( sUnApprovedUser ),"Abgelehnt" ) );
							}
						}
					}
					else
					{
						sb.AppendLine( line );
					}
				}
				try
				{
					// The file is written before registration, so a write failure leaves WFPOOL
					// untouched.
					System.IO.File.WriteAllText( sFilename,sb.ToString() );
				}
				catch( Exception e )
				{
					Console.WriteLine( string.Format( "Fehler beim schreiben der Datei : {0}:\nException : {1}",sFilename,e.ToString() ) );
					return -1;
				}
				string sTemplateId = string.Empty;
				if( bGenerateSplit )
				{
					sTemplateId = "2533a0f47943480ea0b6d72f21e01335"; // kanzley - rechnungspruefung
				}

				// Drops the template-query parameter before binding the four INSERT values.
				command.Parameters.Clear();
				command.CommandText = "INSERT INTO WFPOOL(SYS_ID, TEMPLATE_ID, NAME, XAML) VALUES(?,?,?,?)";
				command.Parameters.AddWithValue( "",System.Guid.NewGuid().ToString("N") );
				command.Parameters.AddWithValue( "",sTemplateId );
				command.Parameters.AddWithValue( "",sName );
				command.Parameters.AddWithValue( "",sName + ".xaml" );
				try
				{
					command.ExecuteNonQuery();
				}
				catch( Exception )
				{
					Console.WriteLine( string.Format( "Fehler beim hinzufügen des generieten Workflows : {0}",sName + ".xaml" ) );
					return -4;
				}
				if( con.State == ConnectionState.Open )
				{
					con.Close();
				}
			}
			catch( Exception e )
			{
				Console.WriteLine( string.Format( "Fehler : {0}",e.ToString() ) );
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Resolves both paths to absolute form and tests whether the path lies under the base
		/// directory, ignoring case. An empty directory means the current directory.
		/// </summary>
		private static bool IsPathInsideDirectory( string sDirectory,string sPath )
		{
			string sBase = Path.GetFullPath( string.IsNullOrEmpty( sDirectory ) ? Directory.GetCurrentDirectory() : sDirectory );
			// The trailing separator makes the base "C:\wf\", so "C:\wf2\a.xaml" is not accepted
			// as inside "C:\wf".
			if( !sBase.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
			{
				sBase += Path.DirectorySeparatorChar;
			}
			// GetFullPath collapses ".." segments before the comparison, so "C:\wf\..\x.xaml"
			// becomes "C:\x.xaml" and fails the test.
			return Path.GetFullPath( sPath ).StartsWith( sBase,StringComparison.OrdinalIgnoreCase );
		}

		/// <summary>
		/// Tries to open a TCP connection to HOST:PORT. It returns true when the connection
		/// succeeds, false on AddressAlreadyInUse or ConnectionRefused, and rethrows any other
		/// socket error.
		/// </summary>
		public static bool IsPortIpInUse( ServerInfo serverInfo )
		{
			try
			{
				// Disposing the client closes the probe connection right away; only whether the
				// connect succeeded matters.
				using( new TcpClient( serverInfo.HOST,serverInfo.PORT ) ) { return true; }
			}
			catch( SocketException e )
			{
				// A refused connection means nothing is listening there, which counts as not in
				// use.
				if( e.SocketErrorCode == SocketError.AddressAlreadyInUse )
					return false;
				if( e.SocketErrorCode == SocketError.ConnectionRefused )
					return false;
				throw e;
			}
		}

		
		#endregion
        #region WF
        /// <summary>
        /// Handles an aborted workflow instance and logs any failure instead of rethrowing it. When
        /// a reason is present it clears the instance's database entries and builds error text for
        /// the job record. Jobs that ended Completed or Error get their record updated, and aliases
        /// and instance data are released for every abort.
        /// </summary>
        public void OnWorkflowAborted( WorkflowApplicationAbortedEventArgs e )
		{
			try
			{
				string sErrorInfo = string.Empty;
				if( e.Reason != null )
				{
					// The database cleanup only runs when the abort carries a reason; sErrorInfo
					// stays empty otherwise.
					ClearDbEntrysOnError( e.InstanceId.ToString(),e.Reason.ToString() );
					// hack : da history eintrag nur 255 ist
					sErrorInfo = " - Fehler : " + CHelpFunctions.TruncateString( e.Reason.ToString(),255 );
					LogPool.Get( ProductName.Server ).WriteLogEntry( LogEntryType.Error,string.Format( "InstanzId : {0} - {1}",e.InstanceId.ToString(),e.Reason.ToString() ) );
				}
				CWFInstanceInfo wfInstanceinfo = new WorkflowManager( _sysContext ).GetWFInstanceInfo( e.InstanceId.ToString() );
				using( OdbcConnection con = new OdbcConnection( _sysContext.Data.DBContext.ConnStrUD ) )
				{
					con.Open();
					// Only Completed or Error instances get a job update. Instances in any other
					// state only have their aliases cleaned.
					if( wfInstanceinfo.ExecutionState == JobStatus.Completed ||
						wfInstanceinfo.ExecutionState == JobStatus.Error )
					{
						DBJobStore store = new DBJobStore( _sysContext );
						Dictionary<string,object> fieldsAndValues = new Dictionary<string,object>();
						// A job that ended in Error keeps its status and recipient, and only Info
						// changes. A completed one goes back to its creator with status 4 and its
						// source module.
						if( wfInstanceinfo.ExecutionState != JobStatus.Error )
						{
							fieldsAndValues.Add( "Status",4 );
							fieldsAndValues.Add( "An",wfInstanceinfo.Ersteller );
							fieldsAndValues.Add( "WfModul",wfInstanceinfo.SourceModul );
						}
						// An empty sErrorInfo means the abort had no reason. That case is recorded
						// as "no valid store defined", both in Info and as a system history entry.
						if( string.IsNullOrEmpty( sErrorInfo ) )
						{
							fieldsAndValues.Add( "Info","Keine gültige Ablage definiert" );
						}
						else
						{
							fieldsAndValues.Add( "Info",sErrorInfo );
						}
						if( string.IsNullOrEmpty( sErrorInfo ) )
						{
							CWFDataHelper.WriteDmsHistoryEntry( e.InstanceId.ToString(),"Es wurde keine gültige Ablage definiert",WFHistoryEntryType.System,con );
						}
						// write data
						store.UpdateJob( e.InstanceId.ToString(),fieldsAndValues,con );
					}
					// Runs for every abort on the same open connection, whatever the execution
					// state.
					CWFInvitedAlias.CleanAliases( e.InstanceId.ToString(),con );
				}
				Console.WriteLine( "Workflow Aborted : {0} {1}",e.InstanceId,sErrorInfo );
				// Instance data is freed only after all database updates above have been done.
				FreeDataForInstance( e.InstanceId.ToString() );
				// The empty body only waits until no other thread holds LockInstances and then
				// releases it at once.
				lock( LockInstances )
				{
				}
			}
			catch( Exception err )
			{
				// Errors are logged with the instance id and swallowed, so the abort callback
				// itself never throws.
				LogPool.Get( ProductName.Server ).WriteLogEntry( LogEntryType.Error,string.Format( " Fehler beim Ausführen der OnWorkflowAborted-Methode. InstanzId : {0} - {1}",e.InstanceId,err.Message ) );
			}
		}

		/// <summary>
		/// Turns an element-to-source-location map, such as the one produced by the
		/// System.Activities debugger, into a lookup from Activity.Id to the activity. Keys that
		/// are not activities are ignored.
		/// </summary>
		Dictionary<string,Activity> BuildActivityIdToWfElementMap(
			Dictionary<object,SourceLocation> wfElementToSourceLocationMap )
		{
			var activityIdToWfElementMap = new Dictionary<string,Activity>();
			Activity available;
			foreach( var elem in wfElementToSourceLocationMap.Keys )
			{
				// Keys that are not activities come out as null here and are skipped. Two
				// activities with the same Id would make Dictionary.Add throw ArgumentException.
				available = elem as Activity;
				if( available != null )
				{
					// this is the mapping we want to extract
					activityIdToWfElementMap.Add( available.Id,available );
				}
			}
			return activityIdToWfElementMap;
		}

		#endregion
		#endregion
	}
}
