/*
 * A list of ServerInfo objects that can mirror its changes into SYS_SERVER. When it is built with
 * a connection, it subscribes to its own CollectionChanged event. Each added item is then inserted
 * through Server.Create, each removed item is deleted by name through Server.Delete, and their
 * errors are joined into Error. Without a connection it is a plain in-memory list.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data.Odbc;
using System.Collections.Generic;

namespace UAManagement.Server
{
    /// <summary>
    /// Eine Kollection von ServerInfos
    /// </summary>
    public class ServerInfos : ObservableCollection<ServerInfo>, IManageInfo
    {
        OdbcConnection _con;
        /// <summary>
        /// Set only together with the CollectionChanged subscription, so IsDbActionAllowed shows
        /// whether changes reach the database.
        /// </summary>
        bool _bIsDbActionAllowed = false;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="con"></param>
        public ServerInfos(OdbcConnection con)
        {
            _con = con;
            if (_con != null)
            {
                // Only a non-null connection attaches the handler that writes changes to the
                // database.
                this.CollectionChanged += new NotifyCollectionChangedEventHandler(ServerInfos_CollectionChanged);
                _bIsDbActionAllowed = true;

            }
        }

        void ServerInfos_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_con == null)
                return;

            // _con is opened here and closed at the end, so it must be closed whenever items are
            // added or removed. Only Add and Remove are handled; Replace, Move and Clear (which
            // raises Reset) change no rows.
            _con.Open();

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (ServerInfo info in e.NewItems)
                    {
                        // Falls kein Id angegeben wurde dann erzeuge einen.
                        if (String.IsNullOrEmpty(info.ID))
                        {
                            // A GUID is filled in before Create, since CheckParametr sets an error
                            // for an empty ID; the item keeps this ID even if the insert then
                            // fails.
                            info.ID = Guid.NewGuid().ToString("N");
                        }
                        ServerInfo result = Server.Create(info.ID, info.NAME, info.BESCHR, info.HOST, info.PORT, info.ART, info.FINGERABDRUCK, info.SECURITY, _con);
                        if (result.Error != null)
                        {
                            if (this.Error != null)
                            {
                                // Later errors are appended on new lines to the first one, which
                                // modifies the CManageError object taken from that first failure.
                                this.Error.ErrorMsg += String.Format("{0}{1}", Environment.NewLine, result.Error.ErrorMsg);
                            }
                            else
                            {
                                this.Error = result.Error;
                            }

                        }
                        else
                        {
                            // After a successful insert, the values Create stored are copied back
                            // onto the item in the list.
                            info.ID = result.ID;   
                            info.FINGERABDRUCK = result.FINGERABDRUCK;       
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (ServerInfo info in e.OldItems)
                    {
                        // The row is deleted by the item's NAME, so every row with that name is
                        // removed.
                        CManageError error = Server.Delete(info.NAME, _con);
                        if (error != null)
                        {
                            if (this.Error != null)
                            {
                                this.Error.ErrorMsg += String.Format("{0}{1}", Environment.NewLine, error.ErrorMsg);
                            }
                            else
                            {
                                this.Error = error;
                            }
                        }
                    }
                    break;
            }
            _con.Close();
        }
        /// <summary>
        /// 
        /// </summary>
        public bool IsDbActionAllowed
        {
            get { return _bIsDbActionAllowed; }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="list"></param>
        /// <param name="con"></param>
        public ServerInfos(List<ServerInfo> list, OdbcConnection con)
            : base(list)
        {
            // The base constructor copies the list without raising CollectionChanged, and the
            // handler is attached only afterwards, so rows loaded from the database are not
            // inserted again.
            _con = con;
            if (_con != null)
            {
                this.CollectionChanged += new NotifyCollectionChangedEventHandler(ServerInfos_CollectionChanged);
                _bIsDbActionAllowed = true;

            }

        }
        /// <summary>
        /// 
        /// </summary>
        public ObservableCollection<ServerInfo> Result
        {
            // Returns the collection itself, not a copy, so changes made through Result also
            // trigger the database handler.
            get { return this; }
        }
        /// <summary>
        /// 
        /// </summary>
        public CManageError Error { get; set; }
 

    }
}
