/*
 * Loads a workflow definition from XAML into an ActivityBuilder, adds input arguments to it, and
 * writes it back out as XAML. The builder is the shared state. LoadXAML replaces it, the other
 * methods edit its Properties or its root Flowchart, and SaveXAML serializes whatever it holds at
 * that moment. A load must therefore come before any edits, and a save after them. UpdateTemplate
 * runs load, system argument, template fields and save against one file under the configured
 * template folder. BuildApproveWF loads a file, adds one branch per entry to the parallel activity
 * in the first flowchart node, and saves the result elsewhere.
 */
using common_cs;
using System;
using System.Activities;
using System.Activities.Statements;
using System.Activities.XamlIntegration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xaml;
using UAManagement.Server;

namespace Types
{
    public class CTemplateBuilder
    {
        /// <summary>
        /// Workflow being edited. It starts as an empty builder and is replaced on each successful
        /// LoadXAML; a failed load leaves the previous builder in place.
        /// </summary>
        private ActivityBuilder ab;
        /// <summary>
        /// Only its WorkflowDir is read here, as the root folder for template files.
        /// </summary>
        private DBWCFJobServerData _serverConfig;
        public CTemplateBuilder()
        {
            ab = new ActivityBuilder();
            _serverConfig = new DBWCFJobServerData(WCFServerType.WCFApproveServer);
        }

        /// <summary>
        /// Removes the named argument from the builder and the flowchart variable whose name is the
        /// argument name prefixed with "WF". For example, "Amount" removes property "Amount" and
        /// variable "WFAmount". Missing entries are skipped and the result is always true; the
        /// template parameter is not read.
        /// </summary>
        public bool RemoveProperty(CWFDataTemplate template, string sPropertyName)
        {
            if (ab.Properties.Where(c => c.Name == sPropertyName).Count() > 0)
            {
                ab.Properties.Remove(sPropertyName);
            }

            Flowchart flow = GetFlowchart();
            String sVarname = "WF" + sPropertyName;

            // Only the first matching variable is removed; any further variables with the same
            // name stay.
            IEnumerable<Variable> vars = flow.Variables.Where(c => c.Name == sVarname);
            if (vars.Count() > 0)
            {
                Variable o = vars.First();
                flow.Variables.Remove(o);
            }

            return true;
        }

        /// <summary>
        /// Each step returns false on failure and stops the chain, so a failed load or edit never
        /// reaches SaveXAML. template.XAML is a file name relative to WorkflowDir\Templates, and
        /// the result overwrites that same file.
        /// </summary>
        public bool UpdateTemplate(CWFDataTemplate template )
        {
            string sWFXAML = Path.Combine(_serverConfig.WorkflowDir, "Templates", template.XAML);
            if (!LoadXAML(sWFXAML))
            {
                return false;
            }

            if (!AddSystemVar())
            {
                return false;
            }

            if (!BuildInVars(template))
            {
                return false;
            }

            if (!SaveXAML(sWFXAML))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the root activity only when it is a Flowchart, otherwise null.
        /// </summary>
        private Flowchart GetFlowchart()
        {
            if (ab == null)
            {
                return null;
            }
            Flowchart flowchart = null;
            if (ab.Implementation is Flowchart)
            {
                flowchart = ab.Implementation as Flowchart;
            }

            return flowchart;
        }

        /// <summary>
        /// Besides returning the first node's Sequence, this adds a "WFIn" argument of type
        /// InArgument&lt;CWFData&gt; to the builder if it is missing, so calling it changes what is
        /// later saved. Returns null when the root is not a flowchart, has no nodes, or the first
        /// node's action is not a Sequence.
        /// </summary>
        private Sequence GetInitializeVarsSequence()
        {
            if (ab == null) { return null; }

            Sequence vars = null;
            if (ab.Implementation is Flowchart)
            {
                Flowchart flowchart = ab.Implementation as Flowchart;

                if (flowchart.Nodes.Count > 0)
                {
                    FlowStep step = flowchart.Nodes[0] as FlowStep;
                    DynamicActivityProperty sysvar = new DynamicActivityProperty()
                    {
                        Name = "WFIn",
                        Type = typeof(InArgument<CWFData>)
                    };

                    if (!ab.Properties.Contains(sysvar.Name))
                    {
                        ab.Properties.Add(sysvar);
                    }

                    if (step.Action is Sequence)
                    {
                        vars = step.Action as Sequence;
                    }

                }
            }
            return vars;
        }

        /// <summary>
        /// Properties.Contains looks the argument up by name, so repeated updates add "SystemVar"
        /// only once. Returns true even when there is no builder.
        /// </summary>
        private bool AddSystemVar()
        {
            if (ab != null)
            {
                /////Systemvariable
                Type sysVar;
                sysVar = typeof(InArgument<CWFData>);
                
                DynamicActivityProperty sysvar = new DynamicActivityProperty()
                {
                    Name = "SystemVar",
                    Type = sysVar
                };


                if (!ab.Properties.Contains(sysvar.Name))
                {
                    ab.Properties.Add(sysvar);
                }
            }
            return true;
        }

        /// <summary>
        /// Expects the first flowchart node to be a FlowStep whose action is a Parallel. Each
        /// dictionary value is wrapped in its own Sequence and added as a separate branch, so the
        /// activities run side by side; the dictionary keys are not used.
        /// </summary>
        public bool BuildApproveWF(Dictionary<string, NativeActivity<bool>> lstUser, string sXAML)
        {
            if (!LoadXAML(sXAML))
            {
                return false;
            }
            Parallel p = (Parallel)((FlowStep)GetFlowchart().Nodes[0]).Action;
            foreach(var kvp in lstUser)
            {
                Sequence v = new Sequence();
                v.Activities.Add(kvp.Value);
                p.Branches.Add(v);

            }

            // A failed save returns false; the output path is
            // fixed and does not depend on sXAML.
            if (!SaveXAML(@"C:\Dralalio\WF\DefaultGenehmigung_updated.xaml"))
            {
                return false;
            }


            return true;

        }


        /// <summary>
        /// Adds one input argument per template field, named after the field. A field whose name
        /// already exists as an argument keeps its old type, so a type change in the template does
        /// not reach an existing argument.
        /// </summary>
        private bool BuildInVars(CWFDataTemplate template)
        {
            if (GetFlowchart() != null)
            {
                foreach (CWFDataField field in template.DataFields)
                {
                    // Dynamische Eigenschaft zur Eingabe hinzufügen
                    Type inArg = null;
                    // Cases compare full type names; System.Single is declared as
                    // InArgument<float>, which is the same type.
                    switch (field.Typ.ToString())
                    {
                        case "System.String":
                            inArg = typeof(InArgument<String>);
                            break;
                        case "System.Int32":
                            inArg = typeof(InArgument<Int32>);
                            break;
                        case "System.DateTime":
                            inArg = typeof(InArgument<DateTime>);
                            break;
                        case "System.Single":
                            inArg = typeof(InArgument<float>);
                            break;
                        case "Types.SplitField":
                            inArg = typeof(InArgument<SplitField>);
                            break;
                        case "Types.CustomSplitField":
                            inArg = typeof(InArgument<CustomSplitField>);
                            break;
                        case "Types.MaskSelectorField":
                            inArg = typeof(InArgument<MaskSelectorField>);
                            break;
                        
                    }

                    DynamicActivityProperty dynprop = new DynamicActivityProperty()
                    {
                        Name = field.Name,
                        Type = inArg
                    };

                    if (!ab.Properties.Contains(dynprop.Name))
                    {
                        ab.Properties.Add(dynprop);
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// True when any variable has exactly the given name; the comparison is case-sensitive.
        /// </summary>
        private bool CheckVarExists(Collection<Variable> Vars, string sVarName)
        {
            if (Vars.Where(c => c.Name == sVarName).Count() > 0)
            {
                return true;
            }
            return false;
        }

        public bool LoadXAML(string sXAML)
        {
            if (!File.Exists(sXAML))
            {
                return false;
            }

            // The file is read completely first, so it is not held open while the XAML is parsed.
            string xamlText = File.ReadAllText(sXAML);
            try
            {
                // CreateBuilderReader yields an ActivityBuilder rather than a runnable activity,
                // so arguments can be edited as DynamicActivityProperty entries. The as cast gives
                // null if the root is not a builder.
                ab = XamlServices.Load(ActivityXamlServices.CreateBuilderReader(new XamlXmlReader(new StringReader(xamlText)))) as ActivityBuilder;
            }
            catch(Exception)
            {
                return false;
            }

            return true;
        }

        public bool SaveXAML(string sXAMLName)
        {
            try
            {
                // Output is serialized into memory and written to disk only after
                // XamlServices.Save succeeds, so an exception during serialization leaves the
                // target file untouched. UTF8Encoding(false) omits the byte-order mark.
                MemoryStream ms = new MemoryStream();
                StreamWriter w = new StreamWriter(ms, new UTF8Encoding(false));

                XamlServices.Save(
                    ActivityXamlServices.CreateBuilderWriter(
                    new XamlXmlWriter(w, new XamlSchemaContext())),
                    ab);

                // Closing the writer flushes its buffered text into the stream before ToArray
                // reads it; without this step the saved bytes could be incomplete.
                w.Close();
                File.WriteAllBytes(sXAMLName, ms.ToArray());
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

    }
}
