/*
 * Groups folder change messages by stack UID and turns each group into one stack-level
 * CONTENT_CHANGED message. Add appends a message to its stack's list and creates the list on first
 * use. GetEvents builds the stack messages from all current groups, and Clear drops every group.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Windows.Forms;
using Dralalio.Context;
using System.Linq;
using System.Xml.XPath;
using common_cs;
using Dralalio.Common;
namespace Dralalio.UACommonUD
{
    internal class EventManager
    {
        /// <summary>
        /// Returns the internal dictionary itself, so changes made through it change the manager's
        /// state.
        /// </summary>
        public Dictionary<string, List<FolderChangedEventArgs>> Events
        {
            get
            {
                return _dicEvents;
            }
        }
        //List as value gives us the opportunity to vary the messages in the codings
        private Dictionary<string, List<FolderChangedEventArgs>> _dicEvents = null;

        public EventManager()
        {
            _dicEvents = new Dictionary<string, List<FolderChangedEventArgs>>();
        }

        public void Clear()
        {
            _dicEvents.Clear();
        }

        /// <summary>
        /// Messages for the same stack UID accumulate in arrival order, and duplicates are kept.
        /// </summary>
        public void Add(string strStackUId, FolderChangedEventArgs folderArg)
        {
            if (!_dicEvents.ContainsKey(strStackUId))
            {
                List<FolderChangedEventArgs> events = new List<FolderChangedEventArgs>();
                events.Add(folderArg);
                _dicEvents.Add(strStackUId, events);
            }
            else
            {
                _dicEvents[strStackUId].Add(folderArg);
            }
        }

        /// <summary>
        /// Produces one StackChangedEventArgs per stack UID, each carrying a snapshot array of that
        /// stack's folder messages. The groups stay until Clear is called, each stack UID is also
        /// written to the console, and an empty manager yields an empty array.
        /// </summary>
        public StackChangedEventArgs[] GetEvents()
        {
            List<StackChangedEventArgs> lstStackChangedEventArgs = new List<StackChangedEventArgs>();
            foreach (KeyValuePair<string, List<FolderChangedEventArgs>> val in this.Events)
            {
                Console.WriteLine("StackID :" + val.Key);
                List<FolderChangedEventArgs> lstEvent = val.Value;
                lstStackChangedEventArgs.Add(new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, val.Key, lstEvent.ToArray()));
            }
            return lstStackChangedEventArgs.ToArray();
        }

        /// <summary>
        /// Writes every stack, folder, document and page change to the console as a debugging dump,
        /// printing page actions as CONTAINER_ACTION values.
        /// </summary>
        private void ListEventsToConsole()
        {
            Console.WriteLine("----------------------------------------------------------------------");
            foreach (KeyValuePair<string, List<FolderChangedEventArgs>> val in this.Events)
            {
                Console.WriteLine("StackID :" + val.Key);
                List<FolderChangedEventArgs> lstEvent = val.Value;

                foreach (FolderChangedEventArgs folder in lstEvent)
                {
                    Console.WriteLine("----------------------------------------------------------------------");
                    Console.WriteLine("Changed Folder : " + folder.UID);

                    foreach (Dralalio.Common.DocChangedEventArgs doc in folder.ChangedDocs)
                    {
                        Console.WriteLine("Changed Document : " + doc.UID);

                        foreach (PageChangedEventArgs page in doc.ChangedPages)
                        {
                            Console.WriteLine(string.Format("Changed Page : {0}   ACTION : {1}", page.FileUID, Enum.Parse(typeof(CONTAINER_ACTION), page.Action.ToString())));
                        }
                    }
                }
            }
        }
    }

}
