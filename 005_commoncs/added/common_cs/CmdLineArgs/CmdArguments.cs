// Added for the build: command-line parser used by the viewer and the workflow designer
// ("--user=x --edit=true --unidesini=path", as the programs are started elsewhere in the
// project). Arguments start with "--", "-" or "/"; the value follows "=" or ":"; a switch with
// no value reads "true". Names are matched case-insensitively; a missing name reads null.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace common_cs.CmdLineArgs
{
    public class CmdArguments
    {
        readonly Dictionary<string, string> _parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static readonly Regex _argument = new Regex(@"^(?:--|-|/)([^=:]+)(?:[=:](.*))?$", RegexOptions.Singleline);

        public CmdArguments(string[] args)
        {
            if (args == null) return;
            foreach (string arg in args)
            {
                if (arg == null) continue;
                Match m = _argument.Match(arg);
                if (!m.Success) continue;
                string value = m.Groups[2].Success ? m.Groups[2].Value.Trim('"', '\'') : "true";
                if (!_parameters.ContainsKey(m.Groups[1].Value))
                    _parameters.Add(m.Groups[1].Value, value);
            }
        }

        public string this[string param]
        {
            get { string value; return _parameters.TryGetValue(param, out value) ? value : null; }
        }
    }
}
