/*
 * Defines one external-archive exporter for each of nine XML formats (_VALLERA, V11, V2, V3, V5,
 * V6, V7, V8 and V10), each a thin subclass of the matching CExportXMLAll class. Every constructor
 * passes the contexts, the target directory and the IExternFibu to its base with two false flags.
 * Some constructors then store an output file type and a module in the inherited _fileOutType and
 * _modul fields. Each ExpDocument override wraps the base export: it reports success without
 * exporting for finished or not-green documents, and after a successful export it writes a new
 * DocState with the DMS_EXPORTED bit added. V11 and V10 also route chained documents through
 * ExportChainDokuments with true as the third argument.
 */
using System.Windows.Forms;


using common_cs;

using Dralalio.Context;

using UAManagement;

namespace Dralalio.UACommonUD
{
	/// <summary>
	/// Exports to the external DMS in the _VALLERA XML format. All five base constructors pass false,
	/// false for the last two flags; the overloads differ only in whether they set the output type
	/// and the module.
	/// </summary>
	public class CExternArchive_VALLERA : CExportXMLAll_VALLERA
	{
		/// <summary>
		/// Full overload. Its two assignments run after the base constructor, so they overwrite
		/// whatever the base stored in _fileOutType and _modul.
		/// </summary>
		public CExternArchive_VALLERA(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
		{
			_fileOutType = extDmsOutFileFormat;

			_modul = modul;
		}

		/// <summary>
		/// The format arrives as an int, and the cast to ExtDmsOutFileType is not range-checked. A
		/// number that matches no named member is stored as that enum value all the same.
		/// </summary>
		public CExternArchive_VALLERA(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
		{
			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;

			_modul = modul;
		}

		/// <summary>
		/// There is no module argument here, so _modul keeps whatever value the base constructor
		/// gave it.
		/// </summary>
		public CExternArchive_VALLERA(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
		{
			_fileOutType = extDmsOutFileFormat;
		}


		/// <summary>
		/// This is the int variant of the overload above, with the same unchecked cast and no
		/// module.
		/// </summary>
		public CExternArchive_VALLERA(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
		{
			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;
		}


		/// <summary>
		/// Neither field is set, so both _fileOutType and _modul stay as the base constructor
		/// initialized them.
		/// </summary>
		public CExternArchive_VALLERA(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
		{
		}
        /// <summary>
        /// A result of true means the document was either exported now or deliberately skipped, so
        /// the return value alone cannot tell the two apart. False comes only from a failed base
        /// export.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung)
        {
            // This is an equality test, not a bit test. Only a status that is exactly DMS_EXPORTED
            // or exactly DMS_FIBU_EXPORTED counts as finished, and such a document is left
            // untouched and reported as a success.
            if (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
            {
                return true;
            }
            else
            {
                // The signal-light gate applies only while IgnoreSignallightStateOnXMLExport is
                // false. When it is true, documents with any light colour go on to the base
                // export.
                if (!IgnoreSignallightStateOnXMLExport)
                {
                    // Any colour other than GREEN returns true without exporting and without
                    // writing a new state, so the document's export status stays as it was.
                    if (Heftung.SignalLightState != ThumbSLightState.GREEN)
                    {
                        return true;
                    }
                }

                // The format-specific export runs first. The status is read only after it returns,
                // so any status change made during the base export is kept in the combined value
                // below.
                bool bResult = base.ExpDocument(Heftung);
                if (bResult)
                {
                    DocState docState = new DocState();
                    // NONE is replaced with NOT_EXPORTED on the document itself before the bit is
                    // added. The stored state therefore becomes NOT_EXPORTED combined with
                    // DMS_EXPORTED instead of NONE combined with it.
                    if (Heftung.ExportStatus == ExportingState.NONE) Heftung.ExportStatus = ExportingState.NOT_EXPORTED;
                    // The bitwise OR keeps every bit already set and adds DMS_EXPORTED. Applying
                    // it to a status that already holds that bit yields the same value.
                    docState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
                    // The SEPA status is copied unchanged, so replacing the whole DocState does
                    // not drop it.
                    docState.SepaState = Heftung.SepaStatus;

                    // The document receives a fresh DocState instead of an edited one. Only the
                    // export and SEPA fields are filled here, and any other field keeps the value
                    // a new DocState starts with.
                    Heftung.DocumentState = docState;
                }
                // If the base export failed, none of the state steps ran, so the document is
                // unchanged and false propagates to the caller.
                return bResult;
            }
        }
    }

	/// <summary>
	/// Exports to the external DMS in V11 format. The export flow matches the _VALLERA class, and this
	/// class also exports chained documents.
	/// </summary>
	public class CExternArchiveV11 : CExportXMLAllV11 {

		/// <summary>
		/// Its constructors match the _VALLERA ones one for one; only the base class they call
		/// differs.
		/// </summary>
		public CExternArchiveV11(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;



			_modul = modul;

		}



		/// <summary>
		/// The int overload casts without a range check, so any number is accepted as a file type.
		/// </summary>
		public CExternArchiveV11(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;



			_modul = modul;

		}



		/// <summary>
		/// _modul is not assigned here and keeps the base constructor's value.
		/// </summary>
		public CExternArchiveV11(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;

		}





		/// <summary>
		/// Int variant without a module: it has the same unchecked cast and leaves _modul alone.
		/// </summary>
		public CExternArchiveV11(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;

		}





		/// <summary>
		/// Leaves both _fileOutType and _modul as the base constructor set them.
		/// </summary>
		public CExternArchiveV11(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

		}



		

        /// <summary>
        /// Same skip and mark rules as the _VALLERA export: a document already exported or not green is
        /// reported as success without exporting, and a successful export adds the DMS_EXPORTED
        /// bit.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung) {


			// Equality on the whole status: a value holding DMS_EXPORTED together with other bits
			// does not match this test and goes on to the checks below.
			if (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED) {

				return true;

			} else {

                // The light colour is checked only while the ignore flag is off.
                if(!IgnoreSignallightStateOnXMLExport)
                {
                    // A non-green document takes the same early true return as an already-exported
                    // one.
                    if (Heftung.SignalLightState != ThumbSLightState.GREEN)
                    {
                        return true;
                    }
                }


				// The V11 XML export itself. Everything after it runs only when it returns true.
				bool bResult = base.ExpDocument(Heftung);

				if (bResult) {

					DocState docState = new DocState();

					// NONE becomes NOT_EXPORTED on Heftung before the OR, and that write happens
					// even though DocumentState is replaced right after.
					if (Heftung.ExportStatus == ExportingState.NONE) Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

					// Adds the DMS bit while keeping any bits already in the status.
					docState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;

					// Carries the SEPA status over into the new state object.
					docState.SepaState = Heftung.SepaStatus;



					// The new state is attached only on success.
					Heftung.DocumentState = docState;

				}

				// Returns the base export's own result.
				return bResult;

			}

		}
        /// <summary>
        /// Overrides the chain-document hook so chained documents go through ExportChainDokuments
        /// with true as the third argument. The exported document's UID and the predecessor ID are
        /// passed through unchanged, and the BoolResult comes back as is.
        /// </summary>
        internal override BoolResult DoExportChainDokuments(string sExportHft_UID, string sChainDocPREDECESSOR_ID)
        {
            return ExportChainDokuments(sExportHft_UID, sChainDocPREDECESSOR_ID, true);
        }
    }

    /// <summary>
    /// Exports to the external DMS in V2 format. Constructors and export rules match the _VALLERA
    /// class; chained documents are handled by the base class.
    /// </summary>
    public class CExternArchiveV2 : CExportXMLAllV2 {

		/// <summary>
		/// The flags and field assignments match the _VALLERA constructors; the base here is the V2
		/// exporter.
		/// </summary>
		public CExternArchiveV2(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;



			_modul = modul;

		}



		/// <summary>
		/// The int format is cast without validation before it is stored.
		/// </summary>
		public CExternArchiveV2(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;



			_modul = modul;

		}



		/// <summary>
		/// Module not given: _modul is left as the base set it.
		/// </summary>
		public CExternArchiveV2(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;

		}





		public CExternArchiveV2(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;

		}





		/// <summary>
		/// Neither field is set; the base constructor's values remain.
		/// </summary>
		public CExternArchiveV2(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

		}



		

        /// <summary>
        /// Every path before the base call returns true. Only the base V2 export can make this
        /// method return false.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung) {


			// Documents whose status is exactly one of the two DMS values are counted as done and
			// skipped.
			if (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED) {

				return true;

			} else {

                // When IgnoreSignallightStateOnXMLExport is true, the colour check is bypassed
                // entirely.
                if(!IgnoreSignallightStateOnXMLExport)
                {
                    if (Heftung.SignalLightState != ThumbSLightState.GREEN)
                    {
                        return true;
                    }
                }


				// V2 export. The status used below is read after this call.
				bool bResult = base.ExpDocument(Heftung);

				if (bResult) {

					DocState docState = new DocState();

					// Turns NONE into NOT_EXPORTED on the document, so the OR below starts from
					// NOT_EXPORTED.
					if (Heftung.ExportStatus == ExportingState.NONE) Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

					// For example, a document at NOT_EXPORTED ends with NOT_EXPORTED |
					// DMS_EXPORTED.
					docState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;

					docState.SepaState = Heftung.SepaStatus;



					// Replaces the document's state object only after a successful export.
					Heftung.DocumentState = docState;

				}

				return bResult;

			}

		}

	}

    /// <summary>
    /// Exports to the external DMS in V3 format, with the same constructors and export rules as the
    /// _VALLERA class.
    /// </summary>
    public class CExternArchiveV3 : CExportXMLAllV3 {

		/// <summary>
		/// V3 constructors follow the same five overloads, all with false, false for the last two
		/// base arguments.
		/// </summary>
		public CExternArchiveV3(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;



			_modul = modul;

		}



		/// <summary>
		/// Unchecked int-to-enum cast for the file type.
		/// </summary>
		public CExternArchiveV3(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;



			_modul = modul;

		}



		public CExternArchiveV3(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;

		}





		public CExternArchiveV3(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;

		}





		/// <summary>
		/// Relies on the base constructor for both _fileOutType and _modul.
		/// </summary>
		public CExternArchiveV3(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

		}



		

        /// <summary>
        /// Two early exits return true without exporting: an exact DMS status, or a non-green light
        /// while the ignore flag is off.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung) {


			if (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED) {

				return true;

			} else {

                if(!IgnoreSignallightStateOnXMLExport)
                {
                    // Skipped here, a non-green document keeps its old DocumentState.
                    if (Heftung.SignalLightState != ThumbSLightState.GREEN)
                    {
                        return true;
                    }
                }


				// Runs the V3 export; a false result skips all state changes.
				bool bResult = base.ExpDocument(Heftung);

				if (bResult) {

					DocState docState = new DocState();

					// The document's own ExportStatus is rewritten from NONE before the new state
					// is built.
					if (Heftung.ExportStatus == ExportingState.NONE) Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

					// The OR adds DMS_EXPORTED without clearing other bits.
					docState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;

					// The SEPA status is preserved across the state replacement.
					docState.SepaState = Heftung.SepaStatus;



					Heftung.DocumentState = docState;

				}

				return bResult;

			}

		}

	}

    /// <summary>
    /// Exports to the external DMS in V5 format, with the same constructors and export rules as the
    /// _VALLERA class.
    /// </summary>
    public class CExternArchiveV5 : CExportXMLAllV5 {

		/// <summary>
		/// The V5 overloads set the same two inherited fields as the other classes.
		/// </summary>
		public CExternArchiveV5(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;



			_modul = modul;

		}



		/// <summary>
		/// Any int is accepted and cast to ExtDmsOutFileType.
		/// </summary>
		public CExternArchiveV5(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;



			_modul = modul;

		}



		public CExternArchiveV5(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;

		}





		public CExternArchiveV5(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;

		}





		public CExternArchiveV5(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

		}



		

        /// <summary>
        /// The skip and mark rules match the other ExpDocument overrides in this file; the export
        /// in between is the V5 base.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung) {


			// Exact match on the two finished statuses only.
			if (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED) {

				return true;

			} else {

                if(!IgnoreSignallightStateOnXMLExport)
                {
                    if (Heftung.SignalLightState != ThumbSLightState.GREEN)
                    {
                        return true;
                    }
                }


				// V5 export; a failed result is returned unchanged with no state written.
				bool bResult = base.ExpDocument(Heftung);

				if (bResult) {

					DocState docState = new DocState();

					// Normalizing NONE first keeps the combined value from being built on NONE.
					if (Heftung.ExportStatus == ExportingState.NONE) Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

					docState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;

					docState.SepaState = Heftung.SepaStatus;



					Heftung.DocumentState = docState;

				}

				return bResult;

			}

		}

	}

    /// <summary>
    /// Exports to the external DMS in V6 format, with the same constructors and export rules as the
    /// _VALLERA class.
    /// </summary>
    public class CExternArchiveV6 : CExportXMLAllV6 {

		/// <summary>
		/// The V6 constructors store the format and module only when they are passed in.
		/// </summary>
		public CExternArchiveV6(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;



			_modul = modul;

		}



		/// <summary>
		/// The int format is cast without a range check.
		/// </summary>
		public CExternArchiveV6(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;



			_modul = modul;

		}



		public CExternArchiveV6(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;

		}





		public CExternArchiveV6(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;

		}





		public CExternArchiveV6(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

		}



		

        /// <summary>
        /// True is returned both for skipped documents and for successful exports.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung) {


			if (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED) {

				return true;

			} else {

                // The gate is active unless IgnoreSignallightStateOnXMLExport is set.
                if(!IgnoreSignallightStateOnXMLExport)
                {
                    if (Heftung.SignalLightState != ThumbSLightState.GREEN)
                    {
                        return true;
                    }
                }


				// V6 export; the status is read after it returns.
				bool bResult = base.ExpDocument(Heftung);

				if (bResult) {

					DocState docState = new DocState();

					if (Heftung.ExportStatus == ExportingState.NONE) Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

					// Keeps the existing bits and adds DMS_EXPORTED.
					docState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;

					docState.SepaState = Heftung.SepaStatus;



					// A new DocState replaces the old one only on success.
					Heftung.DocumentState = docState;

				}

				return bResult;

			}

		}

	}

    /// <summary>
    /// Exports to the external DMS in V7 format, with the same constructors and export rules as the
    /// _VALLERA class.
    /// </summary>
    public class CExternArchiveV7 : CExportXMLAllV7 {

		/// <summary>
		/// The V7 constructors follow the same pattern of base call plus optional field
		/// assignments.
		/// </summary>
		public CExternArchiveV7(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;



			_modul = modul;

		}



		/// <summary>
		/// The int overload accepts undefined values through its cast.
		/// </summary>
		public CExternArchiveV7(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;



			_modul = modul;

		}



		public CExternArchiveV7(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;

		}





		public CExternArchiveV7(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;

		}





		public CExternArchiveV7(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

		}



		

        /// <summary>
        /// The only false result comes from the V7 base export; the checks before it return true.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung) {


			// A status that is exactly DMS_EXPORTED or DMS_FIBU_EXPORTED is returned as success
			// untouched.
			if (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED) {

				return true;

			} else {

                if(!IgnoreSignallightStateOnXMLExport)
                {
                    if (Heftung.SignalLightState != ThumbSLightState.GREEN)
                    {
                        return true;
                    }
                }


				// V7 export. The state updates below depend on its result.
				bool bResult = base.ExpDocument(Heftung);

				if (bResult) {

					DocState docState = new DocState();

					// The document's status is changed in place from NONE to NOT_EXPORTED.
					if (Heftung.ExportStatus == ExportingState.NONE) Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

					// For example, NOT_EXPORTED on input becomes NOT_EXPORTED | DMS_EXPORTED.
					docState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;

					docState.SepaState = Heftung.SepaStatus;



					Heftung.DocumentState = docState;

				}

				return bResult;

			}

		}

	}

    /// <summary>
    /// Exports to the external DMS in V8 format, with the same constructors and export rules as the
    /// _VALLERA class.
    /// </summary>
    public class CExternArchiveV8 : CExportXMLAllV8 {

		/// <summary>
		/// The V8 constructors differ from the others only in their base class.
		/// </summary>
		public CExternArchiveV8(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;



			_modul = modul;

		}



		/// <summary>
		/// The int file type is cast unchecked to the enum.
		/// </summary>
		public CExternArchiveV8(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;



			_modul = modul;

		}



		public CExternArchiveV8(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = extDmsOutFileFormat;

		}





		public CExternArchiveV8(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;

		}





		public CExternArchiveV8(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false) {

		}



		

        /// <summary>
        /// V8 applies the same early true returns, then the base export, then the state update.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung) {


			if (Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED) {

				return true;

			} else {

                // The colour gate is skipped when IgnoreSignallightStateOnXMLExport is true.
                if(!IgnoreSignallightStateOnXMLExport)
                {
                    if (Heftung.SignalLightState != ThumbSLightState.GREEN)
                    {
                        return true;
                    }
                }


				// V8 export; on false the document state is not touched.
				bool bResult = base.ExpDocument(Heftung);

				if (bResult) {

					DocState docState = new DocState();

					if (Heftung.ExportStatus == ExportingState.NONE) Heftung.ExportStatus = ExportingState.NOT_EXPORTED;

					docState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;

					docState.SepaState = Heftung.SepaStatus;



					// The fresh DocState, with the DMS bit and the copied SEPA status, is assigned
					// to the document.
					Heftung.DocumentState = docState;

				}

				return bResult;

			}

		}

	}

	/// <summary>
	/// Exporter for the V10 format. Like V11, it overrides DoExportChainDokuments in addition to
	/// ExpDocument, and its constructors follow the same five-overload pattern as the other
	/// exporters.
	/// </summary>
	public class CExternArchiveV10 : CExportXMLAllV10
	{
		public CExternArchiveV10(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
		{
			_fileOutType = extDmsOutFileFormat;

			_modul = modul;
		}

		/// <summary>
		/// The int overload casts the format to ExtDmsOutFileType without checking its range.
		/// </summary>
		public CExternArchiveV10(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat, UniarchModul modul): base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
		{
			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;

			_modul = modul;
		}

		public CExternArchiveV10(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, ExtDmsOutFileType extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
		{
			_fileOutType = extDmsOutFileFormat;
		}


		public CExternArchiveV10(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu, int extDmsOutFileFormat) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
		{
			_fileOutType = (ExtDmsOutFileType)extDmsOutFileFormat;
		}


		/// <summary>
		/// Both _fileOutType and _modul remain as the base constructor left them.
		/// </summary>
		public CExternArchiveV10(CSystemContext systemContext, CMandantContext mandantenContext, CUserContext userContext, string sDir, IExternFibu extFibu) : base(systemContext, mandantenContext, userContext, sDir, extFibu, false, false)
		{
		}

		
        /// <summary>
        /// Same skip, export and mark sequence as the other exporters, applied to the V10 base
        /// export.
        /// </summary>
        public override bool ExpDocument(CCapUDDocument Heftung)
		{
            // Only an exact DMS status counts as already done.
            if(Heftung.ExportStatus == ExportingState.DMS_EXPORTED || Heftung.ExportStatus == ExportingState.DMS_FIBU_EXPORTED)
            {
                return true;
            }
            else
            {
                if(!IgnoreSignallightStateOnXMLExport)
                {
                    // A non-green light returns true only when the ignore flag is off.
                    if(Heftung.SignalLightState != ThumbSLightState.GREEN)
                    {
                        return true;
                    }
                }
                
				// The V10 export runs; its result decides whether any state is written.
				bool bResult = base.ExpDocument(Heftung);
                if (bResult)
                {
                    DocState docState = new DocState();
                    // NONE is rewritten on the document before the DMS bit is combined in.
                    if (Heftung.ExportStatus == ExportingState.NONE) Heftung.ExportStatus = ExportingState.NOT_EXPORTED;
                    // The OR keeps prior bits, so re-marking an already marked status changes
                    // nothing.
                    docState.ExportingState = Heftung.ExportStatus | ExportingState.DMS_EXPORTED;
                    docState.SepaState = Heftung.SepaStatus;

                    Heftung.DocumentState = docState;
                }
                // Returns the base export's result.
                return bResult;
            }
        }
        /// <summary>
        /// Chained documents go to ExportChainDokuments with the document UID and predecessor ID
        /// unchanged and true as the third argument. Its BoolResult is returned directly.
        /// </summary>
        internal override BoolResult DoExportChainDokuments(string sExportHft_UID, string sChainDocPREDECESSOR_ID)
        {
            return ExportChainDokuments(sExportHft_UID, sChainDocPREDECESSOR_ID, true);
        }
    }
}
