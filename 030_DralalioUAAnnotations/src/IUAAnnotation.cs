/*
 * Declares the contract for a graphical annotation: caption and description, committing and
 * uncommitting against a timestamp, a level id and a user id, geometry in control and document
 * coordinates, archive and registrant metadata, and hit testing, drawing and HTML property output.
 * Callers work with annotations only through these members.
 */
using System;
using System.Drawing;
using Draw;
using UAManagement;
using UAManagement.Interfaces;

namespace Dralalio.UAAnnotations
{
	/// <summary>
	/// Schnittstellenvereinbarung für Graphical Annotations
	/// </summary>
	public interface IUAAnnotation
	{
        string Caption { get; set; }
        string Description { get; set; }
        bool Committed { get; }
        /// <summary>
        /// Commits the annotation for the given timestamp, level id and user id; the connection
        /// state defaults to CONNECTED when omitted.
        /// </summary>
        bool CommitAnno(DateTime timeStamp, int ebenenID, int myUserid, CONNECTIONSTATE connState = CONNECTIONSTATE.CONNECTED);
        /// <summary>
        /// Adds an explicit doCommit flag to the other overload; the bool return reports the commit
        /// result to the caller.
        /// </summary>
        bool CommitAnno(DateTime timeStamp, int ebenenID, int myUserid, bool doCommit, CONNECTIONSTATE connState = CONNECTIONSTATE.CONNECTED);

        /// <summary>
        /// Returns every HTML-related setting through out strings, so the implementer must assign
        /// all nine before returning.
        /// </summary>
        void GetHTMLProperties(int persid, DateTime _timestamp, out string strPersistent, out string strSelectable, out string strMovable,
            out string strEditable, out string strVisible, out string strClickable, out string strZoomable, out string strHTMLDivClass);

        /// <summary>
        /// Counterpart to CommitAnno, expected to reverse the committed state reported by
        /// Committed.
        /// </summary>
        void UnCommitAnno();
        
        

		int Height { get;}
		int Width { get;}
		Rectangle Rect { get;}
		Rectangle DocumentPosition { get;}

        string NSArchivPos
        {
            get;
        }

        string OSArchivPos
        {
            get;
        }

        string NSArchivUserName
        {
            get;
        }

        string OSArchivUserName
        {
            get;
        }

        DateTime Erstellungsdatum
        {
            get;
        }

        DateTime Aenderungsdatum
        {
            get;
        }
        

        int Id
			{
			get; 
			set;
            }

        /// <summary>
        /// Liefert die ID des Anmelders
        /// </summary>
        int AnmelderId
        {
            get;
        }

        int AnmelderPersId
        {
            get;
        }

        int AnmelderErfasserId
        {
            get;
        }

        Point Location
        {
            get;
            set;
        }

        int Level
        {
            get;
            set;
        }

        int ParentObjektId { get; set; }
        /// <summary>
        /// Dispose is declared here directly, so callers holding only this interface can still
        /// release the annotation.
        /// </summary>
        void Dispose();
        void SwitchRect();
        void DrawCross(Graphics g);
        bool IsHit(Point p);
        void CalcLocationDocument(Rectangle displayRectangle);

        void ClearList();
        void InvalidateAnnotation();
        void ReloadLinks();


        bool IsChecked {get; set; }
        
        /// <summary>
        /// Write-only: callers can hand an image to the annotation but cannot read it back through
        /// this interface.
        /// </summary>
        AnImage DisplayImage { 
			set;
			}

		event EditDoubleClickEventHandler EditDoubleClick;


		/// <summary>
		/// Returns the type of annotation
		/// </summary>
        ANNENUM AnnoType
			{
			get;
			}

        ANNOTYPENORMALCODED ANTYPE
        {
            get;
        }

        /// <summary>
        /// Gibt an, ob die Annotation von der zugehörigen Datenbank referenziert wird
        /// </summary>
		bool IsPersistent
			{
			get;
			}

		/// <summary>
		/// Gibt an, ob die Datenbank als Hintergrundbild für den annotations
		/// definierenden Bereich verwendet wird.
		/// </summary>
		bool IsBaseAnnotation
			{
			get;
			}


        bool AnnotationRestricted
        {
            get;
        } 
	}
}
