/*
 * Loads a workflow definition from a XAML file into an ActivityBuilder, writes it back out, and
 * walks its flowchart, printing each step's activity type to the console. The ab field is the
 * shared state: the constructor starts it empty, LoadXAML replaces it, and SaveXAML and
 * ParseWorkflow read it. For a step holding a Parallel, each Sequence branch's Input activities
 * are grouped by Kuerzel, and their FeldName values are printed.
 */
using System;
using System.Activities;
using System.Activities.Statements;
using System.Activities.XamlIntegration;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xaml;
using UAManagement;

namespace Dralalio.Workflow.Designer.ParseWorkflow
{
    public class WorkflowParser
    {
        private ActivityBuilder ab;

        public WorkflowParser()
        {
            ab = new ActivityBuilder();
        }

        private Flowchart GetFlowchart()
        {
            if (ab == null)
                return null;

            Flowchart flowChart = null;
            // An Implementation that is null or not a Flowchart, such as a Sequence, yields null.
            if (ab.Implementation is Flowchart)
                flowChart = (Flowchart)ab.Implementation;

            return flowChart;
        }

        public bool LoadXAML(string sXAML)
        {
            // A missing file returns false and keeps the previous builder.
            if (!File.Exists(sXAML))
                return false;

            string strWfDef = File.ReadAllText(sXAML);

            try
            {
                // If the root object is not an ActivityBuilder, the as cast sets ab to null while
                // the method still returns true; GetFlowchart then yields null.
                ab = System.Xaml.XamlServices.Load(
                    ActivityXamlServices.CreateBuilderReader(
                        new XamlXmlReader(new StringReader(strWfDef)))) as ActivityBuilder;
            }
            catch (Exception ex)
            {
                // A parse failure returns false before the assignment, so ab keeps its earlier
                // value.
                return false;
            }
            return true;
        }
        public bool SaveXAML(string sXAMLName)
        {
            try
            {
                // CreateText overwrites any existing file of that name.
                StreamWriter stwFile = File.CreateText(sXAMLName);
                System.Xaml.XamlServices.Save(ActivityXamlServices.CreateBuilderWriter(new System.Xaml.XamlXmlWriter(stwFile, new System.Xaml.XamlSchemaContext())), ab);
                // Closing flushes the written XAML to disk.
                stwFile.Close();
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }


        public BoolResult ParseWorkflow()
        {
            BoolResult Result = new BoolResult();

            // GetFlowchart can return null here, in which case nothing is parsed.
            Flowchart flowChart = GetFlowchart();
            if (flowChart == null)
                return Result;
            // OfType skips FlowDecision and FlowSwitch nodes.
            foreach (FlowStep flowStep in flowChart.Nodes.OfType<FlowStep>())
            {
                Console.WriteLine("flowStep : {0}", flowStep.Action.ToString());

                // Matching is by exact full type name, so a subclass of Parallel falls to the
                // default case.
                switch (flowStep.Action.GetType().FullName)
                {
                    case "System.Activities.Statements.Parallel":
                        HandleParallelActivity((System.Activities.Statements.Parallel)flowStep.Action);
                        break;
                    case "ActivityLib.Input":
                        Console.WriteLine("Default switch : {0}",flowStep.Action.GetType().Name);
                        break;
                    default:
                        Console.WriteLine("Default switch : {0}", flowStep.Action.GetType().Name);
                        break;
                }
            }
            return Result;
        }

        private static void HandleParallelActivity(System.Activities.Statements.Parallel para)
        {
            foreach(var item in para.Branches)
            {
                // Exact type comparison skips branches of any other type, including types derived
                // from Sequence.
                if(item.GetType() == typeof(System.Activities.Statements.Sequence))
                {
                    // For Inputs with Kuerzel A, B, A, this yields groups A (two inputs) and B
                    // (one input), ordered by each key's first appearance.
                    var result = ((Sequence)item).Activities.Where(c => c.GetType() == typeof(ActivityLib.Input))
                                            .GroupBy(c => ((ActivityLib.Input)c).Kuerzel)
                                            .Select(g => new { kuerzel = g.Key, Inputs = g });

                    foreach (var c in result)
                    {
                        Console.WriteLine("item : {0}", c.ToString());
                        foreach(var b in c.Inputs)
                            Console.WriteLine("Input : {0}", ((ActivityLib.Input)b).FeldName);
                    }
                 }
            }


        }
    }
}
