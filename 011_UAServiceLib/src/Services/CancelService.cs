/*
 * Keeps a map from workflow instance ID to a short code. Add refuses an ID that is already present
 * and returns false instead of overwriting it.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Workflow.Activities;

namespace UAServiceLib.Services
{
    public class CancelService : ICancelService
    {
        Dictionary<string, string> _dic = new Dictionary<string, string>();

        public Dictionary<string, string> CancelDic
        { 
            get { return _dic;}
            set { _dic = value;}
        }

        public bool Add(string sInstanceId, string sKuerzel)
        {
            if (!_dic.ContainsKey(sInstanceId))
            {
                _dic.Add(sInstanceId, sKuerzel);
            }
            else
                return false;

            return true;
        }
    }
}
