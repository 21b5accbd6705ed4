/*
 * Holds the data of one page as an IEventNode, so the event code can read its id, name, child
 * count and node type without knowing the concrete class. NodeName returns the page path, which is
 * cleaned when it is set through PagesDocFileName.
 */
using System;

namespace Dralalio.Common
{
    public class PageNode : UANode, IEventNode
    {

        /// <summary>
        /// A new DateTime() equals DateTime.MinValue, so ModifyDate reads MinValue until it is
        /// assigned.
        /// </summary>
        private DateTime m_dtModifyDate = new DateTime(); // filemodified stamp
        private string m_IDBUId;
        private string m_strSizeKB;
        private string m_strExtiension;
        private string m_PagePath; //PagesDocFileName
        private string m_FullTextFileUId;
        private string m_AnnoFileUId;
        private string m_ThumbUId;

        public DateTime ModifyDate {
            get {
                return this.m_dtModifyDate;
            }
            set {
                this.m_dtModifyDate = value;
            }
        }

        public String Extiension {
            get { return m_strExtiension; }
            set { m_strExtiension = value; }
        }

        public String SizeKB {
            get { return m_strSizeKB; }
            set { m_strSizeKB = value; }
        }

        public string DBUId {
            get { return m_IDBUId; 
							
							
							}
            set { m_IDBUId = value; }
        }

        /// <summary>
        /// Returns the same cleaned value that PagesDocFileName stores.
        /// </summary>
        public string NodeName {
            get { return m_PagePath;	}
        }

        /// <summary>
        /// A page never reports children.
        /// </summary>
        public int ChildCount {
            get {     return 0;   }
        }

        public string PagesDocFileName {
            get { return m_PagePath; }
            set {
                // Each character outside the allowed set becomes one space, so the length stays
                // the same: "scan/01.tif" becomes "scan 01.tif". A null value makes Regex.Replace
                // throw ArgumentNullException.
                m_PagePath = System.Text.RegularExpressions.Regex.Replace(
                                value,
                                @"[^a-zA-Z0-9\s-:.,#_""@üÜäÄöÖß€§)(]",
                                " ");
            }
        }


        public UAContainerType EventNodeType {
					get { return UAContainerType.Page; }
        }

        public string FullTextFileUId {
					get { return m_FullTextFileUId; }
					set { m_FullTextFileUId = value; }
        }

        public string AnnoFileUId {
					get { return m_AnnoFileUId; }
					set { m_AnnoFileUId = value; }
        }

        public string ThumbUId {
					get { return m_ThumbUId; }
					set { m_ThumbUId = value; }
        }
    }

}
