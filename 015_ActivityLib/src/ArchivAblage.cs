/*
 * Workflow activity that reads the ARO argument, writes it to the console and returns true to the
 * invoking workflow as its bool result. An ARO equal to the empty string stops it with an
 * exception before anything is written.
 */
using System;
using System.Activities;

namespace ActivityLib
{
    public class ArchivAblage : NativeActivity<bool>
    {
        #region Parameters
        public InArgument<string> ARO { get; set; }
        #endregion

        protected override void Execute(NativeActivityContext context)
        {
           
            string sARO = ARO.Get(context).ToString();
  
            if (ARO.Get(context) == string.Empty)
                throw new Exception("ARO wurde nicht angegeben.");
            System.Console.WriteLine("Ablage für ARO : {0}", sARO);

            bool Success = true;
            context.SetValue(Result, Success);  //invoking workflow receives true            
            
        } //protected override void Execute(NativeActivityContext context)

        /// <summary>
        /// Declares that this activity may let the workflow go idle.
        /// </summary>
        protected override bool CanInduceIdle
        {
            get { return true; }
        }
    } //public class ArchivAblage : NativeActivity<bool>
} //namespace ActivityLib
