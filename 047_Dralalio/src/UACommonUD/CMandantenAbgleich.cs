using System;
using System.Collections.Generic;
using System.Data.Odbc;

using UAManagement.Helpers;
using Dralalio.Context;

namespace Dralalio.UACommonUD
{
	/// <summary>
	/// Zusammenfassung für Mandanten.
	/// </summary>
	public class CMandantenAbgleich
	{
		#region Private Member Variablen

		private string _DSN;
		private OdbcConnection _ODBCConnection;
		private CSystemContext _SystemContext;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="CMandantenAbgleich"/> class.
		/// </summary>
		/// <param name="systemContext">The system context.</param>
		public CMandantenAbgleich( CSystemContext systemContext )
		{
			_SystemContext = systemContext;
		}

		/// <summary>
		/// Fügt einen Mandanten ein oder ändert einen Mandanten.
		/// </summary>
		/// <param name="mandant">Ein Mandant.</param>
		/// <returns>True wenn erfolgreich; sonst false.</returns>
		public bool AddMandant( Mandant mandant )
		{
			if( !IsOpen )
				throw new Exception( "Die Datenbank muss vorher geöffnet werden.\n\nFühren Sie vorher \"CMandantenAbgleich.Open()\" durch." );

			// A KANZLEI of -1 stands for the client number itself and is replaced before the key
			// lookup below.
			if( ( Int32 )mandant.Data[ "KANZLEI" ] == -1 )
				mandant.KANZLEI = ( Int32 )mandant.Data[ "MANDANTENNR" ];
 
			OdbcCommand sqlCmd = new OdbcCommand( "SELECT MANDANTENNR FROM MANDANTEN WHERE MANDANTENNR=? AND KANZLEI=? AND FIBU=?", _ODBCConnection );
			sqlCmd.Parameters.AddWithValue( "", ( Int32 )mandant.Data[ "MANDANTENNR" ] );
			sqlCmd.Parameters.AddWithValue( "", ( Int32 )mandant.Data[ "KANZLEI" ] );
			sqlCmd.Parameters.AddWithValue( "", ( Int32 )mandant.Data[ "FIBU" ] );
 
			OdbcDataReader resultReader = sqlCmd.ExecuteReader();
			if( resultReader.Read() )
			{
				// Exists : Start with __Update__

				// Close the Reader
				resultReader.Close();

				string t1 = "";
				foreach( var key in mandant.Data.Keys )
				{
					// Null entries are left out entirely, so those columns keep their stored value
					// on update or get the table default on insert.
					if( mandant.Data[ key ] != null )
						t1 += String.Format( "{0}=?,", key );
				}
				t1 = t1.TrimEnd( ',' );
				string sql1 = String.Format( "UPDATE MANDANTEN SET {0} WHERE MANDANTENNR=? AND KANZLEI=? AND FIBU=?", t1 );

				sqlCmd = new OdbcCommand( sql1, _ODBCConnection );
				// ODBC binds ? placeholders by position and ignores parameter names. This loop
				// must walk Data.Keys in the same order and with the same null filter as the SET
				// loop, or values land in the wrong columns.
				foreach( var key in mandant.Data.Keys )
				{
					var t = mandant.Data[ key ];
					if( t != null )
					{
						// Any non-string value is cast to Int32. Another type such as long or
						// DateTime throws InvalidCastException here.
						if( t is string )
							sqlCmd.Parameters.AddWithValue( "", ( string )t );
						else
							sqlCmd.Parameters.AddWithValue( "", ( Int32 )t );
					}
				}
				// Wichtig als Whereclause
				// _MANDANTENNR, _KANZLEI, _FIBU
				SetPrimaryKeyParameters( mandant, sqlCmd );

				Console.WriteLine( "Query : {0}", sqlCmd.CommandText );
			}
			else
			{
				//Close the Reader
				resultReader.Close();
	
				// Exists not : Start with __Create__
				var dict = new Dictionary<string, object>( mandant.Data );

				string t1 = "";
				int nCounter = 0;
				foreach( var key in dict.Keys )
				{
					if( dict[ key ] != null )
					{
						t1 += String.Format( "{0},", key );
						nCounter++;
					}
				}
				t1 = t1.TrimEnd( ',' );
				string params1 = "";
				// One placeholder per non-null column. For example, 3 non-null values give
				// "?,?,?".
				for( int x = 0; x < nCounter; x++ )
					params1 += "?,";
				params1 = params1.TrimEnd( ',' );
				string sql1 = String.Format( "INSERT INTO MANDANTEN ({0}) VALUES ({1})", t1, params1 );

				// Load the params
				sqlCmd = new OdbcCommand( sql1, _ODBCConnection );

				// Same positional rule as the update: values are added in column-list order,
				// skipping nulls exactly as the column loop does.
				foreach( string key in dict.Keys )
				{
					var t = dict[ key ];
					if( t != null )
					{
						if( t is string )
							sqlCmd.Parameters.AddWithValue( "", ( string )t );
						else
							sqlCmd.Parameters.AddWithValue( "", ( Int32 )t );
					}
				}
			}

			int retVal = sqlCmd.ExecuteNonQuery();
			// True only if at least one row was inserted or updated.
			return ( retVal > 0 );
		}

		/// <summary>
		/// Ermittelt den passenden Mandanten
		/// </summary>
		/// <param name="nMandNr">Ein Mandant.</param>
		/// <param name="nKanzlei">Kanzleinr.</param>
		/// <param name="fibu">Ist dies ein FIBU-Mandant.</param>
		/// <returns>Ein Mandant oder null, wenn der Mandant nicht gefunden wird.</returns>
		public Mandant GetMandant( int nMandNr, int nKanzlei, FIBUState fibu )
		{
			OdbcCommand sqlCmd = new OdbcCommand( "SELECT * FROM MANDANTEN WHERE MANDANTENNR=? AND KANZLEI=? AND FIBU=?", _ODBCConnection );
			sqlCmd.Parameters.AddWithValue( "", nMandNr );
			sqlCmd.Parameters.AddWithValue( "", nKanzlei );
			sqlCmd.Parameters.AddWithValue( "", ( int )fibu );

			OdbcDataReader resultReader = sqlCmd.ExecuteReader();

			Mandant mandant = null;
			if( resultReader.Read() )
			{
				try
				{
					mandant = new Mandant( nMandNr, nKanzlei, fibu );
					// A NULL column arrives as DBNull, whose ToString gives an empty string.
					mandant.BANKKONTO = resultReader[ "BANKKONTO" ].ToString();
					mandant.BANKKONTO2 = resultReader[ "BANKKONTO2" ].ToString();
					mandant.BESCHR = resultReader[ "BESCHR" ].ToString();
					mandant.BLZ = resultReader[ "BLZ" ].ToString();
					mandant.BLZ2 = resultReader[ "BLZ2" ].ToString();
					mandant.EMAIL = resultReader[ "EMAIL" ].ToString();
					mandant.FAX = resultReader[ "FAX" ].ToString();
					mandant.IBAN = resultReader[ "IBAN" ].ToString();
					mandant.IBAN2 = resultReader[ "IBAN2" ].ToString();
					mandant.LAND = resultReader[ "LAND" ].ToString();
					mandant.ORT = resultReader[ "ORT" ].ToString();
					mandant.PLZ = resultReader[ "PLZ" ].ToString();
					mandant.POSTFACH = resultReader[ "POSTFACH" ].ToString();
					mandant.STEUERNR = resultReader[ "STEUERNR" ].ToString();
					mandant.STRASSE = resultReader[ "STRASSE" ].ToString();
					mandant.TEL1 = resultReader[ "TEL1" ].ToString();
					mandant.TEL2 = resultReader[ "TEL2" ].ToString();
					mandant.USTID = resultReader[ "USTID" ].ToString();
				}
				catch( Exception )
				{
					resultReader.Close();
				}
			}
			resultReader.Close();

			return mandant;
		}

		/// <summary>
		/// Öffnet die Datenbankverbindung.
		/// </summary>
		/// <param name="herstellerID">Hersteller ID.</param>
		/// <returns>True wenn erfolgreich; sonst false.</returns>
		public bool Login( string herstellerID )
		{
			if( _SystemContext == null )
			{
				throw new Exception( "SystemContext nicht Initialisiert." );
			}

			// Open depends on this value, so Login must run before Open.
			_DSN = _SystemContext.Data.DBContext.ConnStrUD;

			return true;
		}

		/// <summary>
		/// Öffnet die ODBC Datenbankverbindung.
		/// </summary>
		/// <returns>True wenn erfolgreich; sonst false.</returns>
		public bool Open()
		{
			try
			{
				// ODBC
				if( _ODBCConnection == null )
				{
					// The connection string is taken only when the connection is first created, so
					// a later Login does not affect an existing connection.
					_ODBCConnection = new OdbcConnection( _DSN );
				}
				if( _ODBCConnection.State == System.Data.ConnectionState.Closed )
					_ODBCConnection.Open();
			}
			catch( OdbcException )
			{
				// Only ODBC errors become false. Other exceptions propagate.
				return false;
			}

			return true;
		}

		/// <summary>
		/// Überprüft ob die Datenbank offen ist.
		/// </summary>
		/// <value>Wenn true dann ist die Datenbank offen; sonst false.</value>
		public bool IsOpen
		{
			get
			{
				if( _ODBCConnection == null )
					return false;
				else if( _ODBCConnection.State == System.Data.ConnectionState.Closed )
					return false;
				else if( _ODBCConnection.State == System.Data.ConnectionState.Open )
					return true;

				// States such as Connecting, Executing or Broken count as not open.
				return false;
			}
		}

		/// <summary>
		/// Schließt die ODBC Datenbankverbindung.
		/// </summary>
		/// <returns>True wenn erfolgreich; sonst false.</returns>
		public bool Close()
		{
			if( _ODBCConnection != null && _ODBCConnection.State == System.Data.ConnectionState.Open )
			{
				_ODBCConnection.Close();
				return true;
			}
			// The connection object is kept so Open can reopen it.
			return false;
		}

		#region Hilfsmethoden

		/// <summary>
		/// Holt die PrimaryKeys, MANDANTENNR, KANZLEI und FIBU
		/// </summary>
		/// <param name="m"></param>
		/// <param name="cmd"></param>
		private static void SetPrimaryKeyParameters( Mandant m, OdbcCommand cmd )
		{
			// Order must match MANDANTENNR=? AND KANZLEI=? AND FIBU=?. These are added after all
			// SET values because the WHERE placeholders come last in the UPDATE text.
			cmd.Parameters.AddWithValue( "", ( Int32 )m.Data[ "MANDANTENNR" ] );
			cmd.Parameters.AddWithValue( "", ( Int32 )m.Data[ "KANZLEI" ] );
			cmd.Parameters.AddWithValue( "", ( Int32 )m.Data[ "FIBU" ] );
		}

		#endregion
	}
}
