/*
 * Reads workflow XAML files as plain text with regular expressions to collect group names, user
 * identifiers, property names and e-mail activity settings, and builds a zip export package for a
 * template and its workflows. GetWorkflowInfos runs the static scanners over each pool item's file
 * and turns what they find into status entries that decide whether a workflow can be exported.
 * BuildPackage fills the temp directory given to the constructor from the workflow directory,
 * serializes the template container, zips the temp directory and deletes it. GetGroupContainer
 * adds database descriptions to group names over an ODBC connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using System.Text.RegularExpressions;
using Ionic.Zip;
using System.Data.Odbc;

using UAManagement.Logging;
using UAManagement.FENSAREX;
using UAManagement.Serializer;
using UAManagement.Helpers;

using Dralalio.DB;
using Dralalio;
using common_cs;
using System.Xml;

namespace ApproveService
{
    /// <summary>
    /// The instance holds the two directories BuildPackage needs; every other member is static and
    /// works only on a file path or connection passed in.
    /// </summary>
    public class ExportWorkflow
    {
        /// <summary>
        /// Staging directory: BuildPackage fills it, zips it as a whole and then deletes it
        /// recursively, so anything already in it before a build also ends up in the package.
        /// </summary>
        private string _sBuildPackageTmp = string.Empty;
        /// <summary>
        /// Source directory: the template is read from its Templates subfolder and workflows from
        /// its top level, both matched by file name only.
        /// </summary>
        private string _sWorkflowDir = string.Empty;

        /// <summary>
        /// Stores the paths without checking them; BuildPackage creates the staging directory when
        /// it is missing but expects the source files to exist.
        /// </summary>
        public ExportWorkflow(string sBuildPackageTmp, string sWorkflowDir)
        {

            _sBuildPackageTmp = sBuildPackageTmp;
            _sWorkflowDir = sWorkflowDir;
        }

        /// <summary>
        /// Returns one GroupInfos per input name, in input order and with duplicates kept. Opens
        /// the connection when it is not open and does not close it afterwards, so the caller keeps
        /// ownership of it. An empty array of names gives an empty result but still opens the
        /// connection.
        /// </summary>
        public static GroupInfos[] GetGroupContainer(string[] lstGroups, OdbcConnection con)
        {

            List<GroupInfos> lstGroupInfos = new List<GroupInfos>();
            String beschr = string.Empty;
            if (con.State != System.Data.ConnectionState.Open)
            {
                con.Open();
            }
            foreach (string sGroup in lstGroups)
            {
                GruppenInfo groupInfo = Gruppe.GetByName(sGroup, con, false);
                // A description is taken only when the lookup returned an object with no Error and
                // non-blank text; a missing group or a failed lookup yields an empty description.
                if (groupInfo != null && groupInfo.Error == null && !string.IsNullOrWhiteSpace(groupInfo.BESCHR))
                {
                    beschr = groupInfo.BESCHR;
                }
                else
                {
                    // Resetting here stops the previous group's description from carrying over to
                    // a group whose lookup failed.
                    beschr = string.Empty;
                }
                lstGroupInfos.Add(new GroupInfos
                {
                    Name = sGroup,
                    Description = beschr
                });
            }

            return lstGroupInfos.ToArray();
        }
        /// <summary>
        /// Finds e-mail activity elements in a workflow file and reads their sender, recipient,
        /// receiver types and SMTP setting, flagging with MustEditing those that hold anything
        /// beyond the system sender and standard settings. A missing file gives an empty array. An
        /// unknown ReceiverTyp or ReceiverTypFrom value makes Enum.Parse throw, and that exception
        /// leaves this method.
        /// </summary>
        public static EmailInfo[] GetSendEmail(string filePath)
        {
            List<string> arrSendMailExt = new List<string>();
            List<EmailInfo> arrSendEmail = new List<EmailInfo>();
            if (File.Exists(filePath))
            {
                string allText = File.ReadAllText(filePath);
                // Dot does not match a newline, so each match stays on one line; the greedy parts
                // run from the first '<' to the last "/>" on that line, so one match covers a
                // whole line even when it holds several elements.
                Regex regex = new Regex("(?<SendMailExt>((<).+(:SendMailExt).*(/>)))");
                MatchCollection mc = regex.Matches(allText);
                if (mc.Count > 0)
                {
                    foreach (Match m in mc)
                    {
                        arrSendMailExt.Add(m.Groups["SendMailExt"].Value.ToString());
                    }
                }

                foreach (string sSendMailExt in arrSendMailExt)
                {
                    EmailInfo itemSendEmail = new EmailInfo();
                    // Starts unflagged; each check below can only set the flag and never clears
                    // it, so any single trigger is enough.
                    itemSendEmail.MustEditing = false;
                    // The lazy prefix finds the first From=" in the element and the trailing .*
                    // consumes the rest, so at most one match is produced and the loop body runs
                    // once.
                    Regex regSendFrom = new Regex(".*?(From=\")(?<From>([^\"]+))" + ".*");
                    mc = regSendFrom.Matches(sSendMailExt);
                    if (mc.Count > 0)
                    {
                        foreach (Match m in mc)
                        {
                            itemSendEmail.From = m.Groups["From"].Value.ToString();
                            // Any sender other than the literal SYSTEMVAR.ABSENDER counts as a
                            // fixed value that must be edited before export.
                            if (itemSendEmail.From != "SYSTEMVAR.ABSENDER")
                            {
                                itemSendEmail.MustEditing = true;
                            }
                        }
                    }
                    Regex regSendTo = new Regex(".*?(To=\")(?<To>([^\"]+))" + ".*");
                    mc = regSendTo.Matches(sSendMailExt);
                    if (mc.Count > 0)
                    {
                        foreach (Match m in mc)
                        {
                            itemSendEmail.To = m.Groups["To"].Value.ToString();
                        }
                    }
                    Regex regReceiverTypFrom = new Regex(".*?(ReceiverTypFrom=\")(?<ReceiverTypFrom>([^\"]+))" + ".*");
                    mc = regReceiverTypFrom.Matches(sSendMailExt);
                    if (mc.Count > 0)
                    {
                        foreach (Match m in mc)
                        {
                            // Enum.Parse here is case-sensitive, so the attribute text must spell
                            // a ReceiverType member exactly.
                            itemSendEmail.ReceiverTypFrom = (ReceiverType)Enum.Parse(typeof(ReceiverType), m.Groups["ReceiverTypFrom"].Value);
                        }
                    }
                    // The pattern needs the equals sign right after ReceiverTyp, so it does not
                    // pick up the ReceiverTypFrom attribute.
                    Regex regReceiverTyp = new Regex(".*?(ReceiverTyp=\")(?<ReceiverTyp>([^\"]+))" + ".*");
                    mc = regReceiverTyp.Matches(sSendMailExt);
                    if (mc.Count > 0)
                    {
                        foreach (Match m in mc)
                        {
                            itemSendEmail.ReceiverTyp = (ReceiverType)Enum.Parse(typeof(ReceiverType), m.Groups["ReceiverTyp"].Value);
                        }
                    }
                    else
                    {
                        // Without the attribute the receiver type is taken as User, and the next
                        // check then always flags the element; for example an element with
                        // From="SYSTEMVAR.ABSENDER" and no ReceiverTyp still ends with MustEditing
                        // true.
                        itemSendEmail.ReceiverTyp = ReceiverType.User;
                    }
                    if (itemSendEmail.ReceiverTyp == ReceiverType.Address || itemSendEmail.ReceiverTyp == ReceiverType.User)
                    {
                        itemSendEmail.MustEditing = true;
                    }
                    // && binds tighter than ||, so this reads as (User type with a non-system
                    // sender) or (Address type), the latter whatever From holds.
                    if (itemSendEmail.ReceiverTypFrom == ReceiverType.User && itemSendEmail.From != "SYSTEMVAR.ABSENDER" || itemSendEmail.ReceiverTypFrom == ReceiverType.Address)
                    {
                        itemSendEmail.MustEditing = true;
                    }
                    // Only the exact text "False" turns standard SMTP off; a missing attribute or
                    // any other value, including "false", leaves it on.
                    Regex regHost = new Regex(".*?(EnableStandardSMTPHost=\")(?<EnableStandardSMTPHost>([^\"]+))" + ".*");
                    mc = regHost.Matches(sSendMailExt);
                    if (mc.Count > 0)
                    {
                        foreach (Match m in mc)
                        {
                            if (m.Groups["EnableStandardSMTPHost"].Value == "False")
                            {
                                itemSendEmail.EnableStandardSMTP = false;
                            }
                            else
                            {
                                itemSendEmail.EnableStandardSMTP = true;
                            }
                        }
                    }
                    else
                    {
                        itemSendEmail.EnableStandardSMTP = true;
                    }
                    // A non-standard SMTP host also counts as a setting that must be edited.
                    if (itemSendEmail.EnableStandardSMTP == false)
                    {
                        itemSendEmail.MustEditing = true;
                    }

                    arrSendEmail.Add(itemSendEmail);
                }

            }
            return arrSendEmail.ToArray();
        }
        /// <summary>
        /// Collects group names from three element kinds and returns each name once. Each pattern
        /// allows exactly one character between '&lt;' and the colon, so only one-letter namespace
        /// prefixes match. A GruppenAblage element needs Modul=" later on the same line, the other
        /// two kinds need Result=". A missing file gives an empty array, and an empty Gruppe
        /// attribute yields an empty string entry.
        /// </summary>
        public static String[] GetWorkflowGroups(String filePath)
        {
            List<string> arrGroups = new List<string>();
            if (File.Exists(filePath))
            {
                string allText = File.ReadAllText(filePath);
                // The greedy .* before Gruppe=" backtracks to the last Gruppe=" on the line that
                // still has Modul=" after it, so each line yields at most one name.
                Regex regex = new Regex("((<).(:GruppenAblage).*(Gruppe=\")(?<GruppenAblage>([^\"]*))(.*)(Modul=\".*\"))");
                MatchCollection mc = regex.Matches(allText);
                if (mc.Count > 0)
                {
                    foreach (Match m in mc)
                    {
                        arrGroups.Add(m.Groups["GruppenAblage"].Value.ToString());
                    }
                }

                regex = new Regex("((<).(:GruppenFreigabe).*(Gruppe=\")(?<GruppenFreigabe>([^\"]*))(.*)(Result=\".*\"))");
                mc = regex.Matches(allText);
                if (mc.Count > 0)
                {
                    foreach (Match m in mc)
                    {
                        arrGroups.Add(m.Groups["GruppenFreigabe"].Value.ToString());
                    }
                }

                regex = new Regex("((<).(:GruppenKenntnisnahme).*(Gruppe=\")(?<GruppenKenntnisnahme>([^\"]*))(.*)(Result=\".*\"))");
                mc = regex.Matches(allText);
                if (mc.Count > 0)
                {
                    foreach (Match m in mc)
                    {
                        arrGroups.Add(m.Groups["GruppenKenntnisnahme"].Value.ToString());
                    }
                }
            }
            // Distinct collapses names that appear in several elements or in more than one element
            // kind.
            return arrGroups.Distinct().ToArray();
        }
        /// <summary>
        /// Returns the Kuerzel values of Input elements, duplicates kept. Because .* follows
        /// ":Input" directly, the pattern also matches elements whose name only starts with Input,
        /// such as InputSplit.
        /// </summary>
        public static String[] GetFieldInput(String filePath)
        {
            List<string> listArr = new List<string>();
            if (File.Exists(filePath))
            {
                string allText = File.ReadAllText(filePath);
                Regex regex = new Regex("((<).(:Input).*(Kuerzel=\")(?<User>([^\"]*))(.*))");
                MatchCollection mc = regex.Matches(allText);
                if (mc.Count > 0)
                {
                    foreach (Match m in mc)
                    {
                        listArr.Add(m.Groups["User"].Value.ToString());
                    }
                }
            }
            return listArr.ToArray();
        }
        /// <summary>
        /// The same scan as GetFieldInput, for InputSplit elements only; duplicates are kept and a
        /// missing file gives an empty array.
        /// </summary>
        public static String[] GetInputSplit(String filePath)
        {
            List<string> listArr = new List<string>();
            if (File.Exists(filePath))
            {
                string allText = File.ReadAllText(filePath);
                Regex regex = new Regex("((<).(:InputSplit).*(Kuerzel=\")(?<User>([^\"]*))(.*))");
                MatchCollection mc = regex.Matches(allText);
                if (mc.Count > 0)
                {
                    foreach (Match m in mc)
                    {
                        listArr.Add(m.Groups["User"].Value.ToString());
                    }
                }
            }
            return listArr.ToArray();
        }
        /// <summary>
        /// Kuerzel values of Freigabe elements that also carry Result=" on the same line. The
        /// one-character prefix rule keeps GruppenFreigabe elements out of this result.
        /// </summary>
        public static String[] GetFreigabe(String filePath)
        {
            List<string> listArr = new List<string>();
            if (File.Exists(filePath))
            {
                string allText = File.ReadAllText(filePath);
                Regex regex = new Regex("((<).(:Freigabe).*(Kuerzel=\")(?<User>([^\"]*))(.*)(Result=\".*\"))");
                MatchCollection mc = regex.Matches(allText);
                if (mc.Count > 0)
                {
                    foreach (Match m in mc)
                    {
                        listArr.Add(m.Groups["User"].Value.ToString());
                    }
                }
            }
            return listArr.ToArray();
        }
        /// <summary>
        /// Kuerzel values of Kenntnisnahme elements with Result=" on the same line;
        /// GruppenKenntnisnahme elements do not fit the one-character prefix and are left out.
        /// </summary>
        public static String[] GetKenntnisnahme(String filePath)
        {
            List<string> listArr = new List<string>();
            if (File.Exists(filePath))
            {
                string allText = File.ReadAllText(filePath);
                Regex regex = new Regex("((<).(:Kenntnisnahme).*(Kuerzel=\")(?<User>([^\"]*))(.*)(Result=\".*\"))");
                MatchCollection mc = regex.Matches(allText);
                if (mc.Count > 0)
                {
                    foreach (Match m in mc)
                    {
                        listArr.Add(m.Groups["User"].Value.ToString());
                    }
                }
            }
            return listArr.ToArray();
        }
        /// <summary>
        /// Kuerzel values of SetUserInput elements, duplicates kept.
        /// </summary>
        public static String[] GetSetUserInput(String filePath)
        {
            List<string> listArr = new List<string>();
            if (File.Exists(filePath))
            {
                string allText = File.ReadAllText(filePath);
                Regex regex = new Regex("((<).(:SetUserInput).*(Kuerzel=\")(?<User>([^\"]*))(.*))");
                MatchCollection mc = regex.Matches(allText);
                if (mc.Count > 0)
                {
                    foreach (Match m in mc)
                    {
                        listArr.Add(m.Groups["User"].Value.ToString());
                    }
                }
            }
            return listArr.ToArray();
        }
        /// <summary>
        /// Returns the Name of each Property element that closes with "/&gt;" on the same line,
        /// leaving out only the exact name SystemVar. Greedy matching takes the last Name=" before
        /// the final "/&gt;" on a line, and duplicates are kept.
        /// </summary>
        public static String[] GetWorkflowInArguments(String filePath)
        {
            List<string> listArr = new List<string>();
            if (File.Exists(filePath))
            {
                string allText = File.ReadAllText(filePath);
                Regex regex = new Regex("((<).(:Property).*(Name=\")(?<InArgument>([^\"]*))(.*)/>)");
                MatchCollection mc = regex.Matches(allText);
                if (mc.Count > 0)
                {
                    foreach (Match m in mc)
                    {
                        if (!m.Groups["InArgument"].Value.ToString().Equals("SystemVar"))
                        {
                            listArr.Add(m.Groups["InArgument"].Value.ToString());
                        }
                    }
                }

            }
            return listArr.ToArray();
        }
        /// <summary>
        /// Collects Kuerzel values of BenutzerAblage and BenutzerAblage2 elements that carry
        /// WFStatusCode=" on the same line, each value once.
        /// </summary>
        public static String[] GetUserAblage(String filePath)
        {
            List<string> arrUser = new List<string>();
            if (File.Exists(filePath))
            {
                string allText = File.ReadAllText(filePath);
                Regex regex = new Regex("((<).(:BenutzerAblage).*(Kuerzel=\")(?<BenutzerAblage>([^\"]*))(.*)(WFStatusCode=\".*\"))");
                MatchCollection mc = regex.Matches(allText);
                if (mc.Count > 0)
                {
                    foreach (Match m in mc)
                    {
                        arrUser.Add(m.Groups["BenutzerAblage"].Value.ToString());
                    }
                }

                // The first pattern already matches BenutzerAblage2 elements, since its .* absorbs
                // the trailing 2, so this pass only adds entries that Distinct then removes.
                regex = new Regex("((<).(:BenutzerAblage2).*(Kuerzel=\")(?<BenutzerAblage>([^\"]*))(.*)(WFStatusCode=\".*\"))");
                mc = regex.Matches(allText);
                if (mc.Count > 0)
                {
                    foreach (Match m in mc)
                    {
                        arrUser.Add(m.Groups["BenutzerAblage"].Value.ToString());
                    }
                }
            }
            return arrUser.Distinct().ToArray();
        }
        /// <summary>
        /// The GruppenFreigabe pass of GetWorkflowGroups run alone, with each name returned once.
        /// </summary>
        public static String[] GetGroupFreigabe(String filePath)
        {
            List<string> arrGroups = new List<string>();
            if (File.Exists(filePath))
            {
                string allText = File.ReadAllText(filePath);
                Regex regex = new Regex("((<).(:GruppenFreigabe).*(Gruppe=\")(?<GruppenFreigabe>([^\"]*))(.*)(Result=\".*\"))");
                MatchCollection mc = regex.Matches(allText);
                if (mc.Count > 0)
                {
                    foreach (Match m in mc)
                    {
                        arrGroups.Add(m.Groups["GruppenFreigabe"].Value.ToString());
                    }
                }
            }
            return arrGroups.Distinct().ToArray();
        }
        /// <summary>
        /// Builds the zip in a fixed order: staging directory, template copy, workflow copies,
        /// export XML, zip save, cleanup. Each step runs only while PackageInfoError is still NONE,
        /// and a failed step records its error code and the exception text in the returned
        /// PacketInfo rather than throwing. Progress is printed as a left-aligned label 30 wide
        /// followed by a status 5 wide.
        /// </summary>
        public PacketInfo BuildPackage(TemplateContainer templateContainer, string sExportZipFileName)
        {
            PacketInfo packetInfo = new PacketInfo();
            packetInfo.PackageInfoError = ExportPackageInfoError.NONE;
            //--------------------------------------------------------------
            //  Create a temp directory
            //--------------------------------------------------------------
            if (!Directory.Exists(_sBuildPackageTmp))
            {
                // A creation failure sets CREATE_TMDIR, which skips every later step through the
                // checks below.
                try
                {

                    Console.Write("{0, -30}", "Create Temp-Directory");
                    Directory.CreateDirectory(_sBuildPackageTmp);
                    Console.WriteLine("{0, 5}", "OK");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("{0, 5}", "Failed");
                    packetInfo.PackageInfoError = ExportPackageInfoError.CREATE_TMDIR;
                    packetInfo.ErrorMessage = string.Format("{0}", ex.ToString());

                }

            }
            if (packetInfo.PackageInfoError == ExportPackageInfoError.NONE)
            {
                try
                {
                    //--------------------------------------------------------------
                    //  COPY Template to Export directory
                    //--------------------------------------------------------------
                    string sSourceTemplatePath = System.IO.Path.Combine(_sWorkflowDir, "Templates", Path.GetFileName(templateContainer.DataTemplate.XAML));
                    // The template source is looked up by file name only in the Templates
                    // subfolder, so any directory part stored in XAML is ignored.
                    string sDestinationDir = System.IO.Path.Combine(_sBuildPackageTmp, "Templates");

                    if (!Directory.Exists(sDestinationDir))
                    {
                        Directory.CreateDirectory(sDestinationDir);
                    }
                    string sDestinationTemplatePath = System.IO.Path.Combine(sDestinationDir, Path.GetFileName(templateContainer.DataTemplate.XAML));

                    try
                    {
                        // An existing template file at the destination is kept and not
                        // overwritten, so a second build into the same staging directory skips
                        // this copy.
                        if (!File.Exists(sDestinationTemplatePath))
                        {

                            Console.Write("{0, -30}", "Copy Template ");
                            File.Copy(sSourceTemplatePath, sDestinationTemplatePath, true);
                            Console.WriteLine("{0, 5}", "OK");
                        }
                        else
                        {
                            Console.Write("{0, -30}", "Template already copied");
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("{0, 5}", "Failed");
                        packetInfo.PackageInfoError = ExportPackageInfoError.COPY_TEMPLATE;
                        packetInfo.ErrorMessage = string.Format("{0}", ex.ToString());
                    }
                    //--------------------------------------------------------------
                    //  COPY Workflows to Export directory
                    //--------------------------------------------------------------

                    if (packetInfo.PackageInfoError == ExportPackageInfoError.NONE)
                    {

                        // Each workflow is copied with overwrite into the top level of the staging
                        // directory. A failed copy records COPY_WORKFLOW, but the loop goes on
                        // with the rest, so ErrorMessage holds the last failure; two workflows
                        // with the same file name end up as one file.
                        foreach (WorkflowContainer workflow in templateContainer.Workflows)
                        {
                            string sSourceWorkflowPath = System.IO.Path.Combine(_sWorkflowDir, Path.GetFileName(workflow.PoolItemInfo.XAML));
                            string sDestinationWorkflowPath = System.IO.Path.Combine(_sBuildPackageTmp, Path.GetFileName(sSourceWorkflowPath));
                            try
                            {
                                Console.Write("{0, -30}", "Copy Workflow ");
                                File.Copy(sSourceWorkflowPath, sDestinationWorkflowPath, true);
                                Console.WriteLine("{0, 5}", "OK");
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("{0, 5}", "Failed");
                                packetInfo.PackageInfoError = ExportPackageInfoError.COPY_WORKFLOW;
                                packetInfo.ErrorMessage = string.Format("{0}", ex.ToString());
                            }

                        } // foreach (WorkflowContainer workflow in templateContainer.Workflows)

                    }
                }
                catch (Exception ex)
                {
                    // Reached by errors outside the inner try blocks, such as building paths or
                    // creating the Templates folder; logs to the Approve log with the template
                    // Guid and returns before serialization and zipping.
                    Console.WriteLine("Unhandled Error : {0}", ex.ToString());
                    LogPool.Get(UAManagement.Logging.ProductName.Approve).WriteLogEntry(LogEntryType.Error, string.Format("GetWorkflowExportPackage\n\tTemplateID : {0}\n\tException : {1}", templateContainer.DataTemplate.Guid, ex.ToString()));
                    packetInfo.ErrorMessage = string.Format("{0}", ex.ToString());
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                    return packetInfo;
#pragma warning restore CS0618 // Typ oder Element ist veraltet
                }
            }

            // Skipped when a copy step set an error; the check before zipping then returns that
            // error unchanged.
            if (packetInfo.PackageInfoError == ExportPackageInfoError.NONE)
            {
                try
                {
                    //--------------------------------------------------------------
                    //  Serialize content
                    //--------------------------------------------------------------
                    Console.Write("{0, -30}", "Create Export Xml");
                    // The whole TemplateContainer is written beside the copied files, so the
                    // package carries its data in WorkflowExportData.xml.
                    CXmlSerializer.Serialize(templateContainer, System.IO.Path.Combine(_sBuildPackageTmp, "WorkflowExportData.xml"));
                    Console.WriteLine("{0, 5}", "OK");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("{0, 5}", "Failed");
                    packetInfo.PackageInfoError = ExportPackageInfoError.CREATE_EXPORT_XML;
                    packetInfo.ErrorMessage = string.Format("{0}", ex.ToString());
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                    return packetInfo;
#pragma warning restore CS0618 // Typ oder Element ist veraltet
                }
            }
            //--------------------------------------------------------------
            //  Create zip package
            //--------------------------------------------------------------
            if (packetInfo.PackageInfoError != ExportPackageInfoError.NONE)
            {
                return packetInfo;
            }
            // A directory or copy failure ends the build here with its error code, so no zip is
            // built from a partly filled temp directory.
            Zipper newZip = new Zipper();
            // This call sits outside the try below, so an exception while adding the directory
            // reaches the caller instead of becoming PACKAGE_CREATION.
            newZip.AddDirectory(_sBuildPackageTmp);
            try
            {
                //--------------------------------------------------------------
                //  Save zip package
                //--------------------------------------------------------------
                Console.Write("{0, -30}", "Build Package");
                // The target path comes from the caller and is not checked here.
                newZip.Save(sExportZipFileName);
                Console.WriteLine("{0, 5}", "OK");
            }
            catch (Exception ex)
            {
                Console.WriteLine("{0, 5}", "Failed");
                packetInfo.PackageInfoError = ExportPackageInfoError.PACKAGE_CREATION;
                packetInfo.ErrorMessage = string.Format("{0}", ex.ToString());
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                return packetInfo;
#pragma warning restore CS0618 // Typ oder Element ist veraltet
            }
            // Cleanup runs only after a successful save; a failed delete is printed but leaves the
            // result unchanged, while the early returns above leave the staging directory in
            // place.
            try
            {
                //--------------------------------------------------------------
                //  Clean  Process Package
                //--------------------------------------------------------------
                Console.Write("{0, -30}", "Clean TempDirectory");
                if (Directory.Exists(_sBuildPackageTmp))
                {
                    Directory.Delete(_sBuildPackageTmp, true);
                }
                Console.WriteLine("{0, 5}", "OK");
            }
            catch (Exception)
            {
                Console.WriteLine("{0, 5}", "Failed");

            }
            return packetInfo;
        }

        /// <summary>
        /// Checks each pool item's workflow file and returns status entries in pool order. A
        /// BenutzerAblage user other than SYSTEMVAR.ABSENDER rejects the item at once; otherwise
        /// missing groups reject it; otherwise flagged e-mail activities add an Info entry, then
        /// the first of SetUserInput, InputSplit, Input, Freigabe and Kenntnisnahme that names a
        /// non-system user adds an error. An item that passes every check gets a Success entry, and
        /// one item may produce more than one entry.
        /// </summary>
        public static CWorkflowInfo[] GetWorkflowInfos(string sWorkflowDirectory, WFPoolItemInfo[] poolItems)
        {
            List<CWorkflowInfo> lstWfInfo = new List<CWorkflowInfo>();

            foreach (WFPoolItemInfo item in poolItems)
            {
                // A file that does not exist makes every scanner return empty, so such an item is
                // reported with NO_GROUPS.
                string sPath = System.IO.Path.Combine(sWorkflowDirectory, Path.GetFileName(item.XAML));

                String[] groups = ExportWorkflow.GetWorkflowGroups(sPath);
                Console.Write("{0, -30}", "Get \"GruppenAblage\" ");
                if(groups.Length > 0)
                {
                    Console.WriteLine("{0, 5}", "OK");
                }
                else
                {
                    Console.WriteLine("{0, 5}", "NO_GROUPS");
                }
                Console.Write("{0, -30}", "Get Workflow  \"BenutzerAblage\" == 0");
               
                // SYSTEMVAR.ABSENDER entries are ignored here and in the later user checks, so
                // only fixed user identifiers block the export.
                if (ExportWorkflow.GetUserAblage(sPath).Where(c => c != "SYSTEMVAR.ABSENDER").ToArray().Length > 0)
                {
                    Console.WriteLine("{0, 5}", "Failed");
                    lstWfInfo.Add(new CWorkflowInfo()
                    {
                        SYS_ID = item.SYS_ID,
                        EntryTyp = EntryType.Error,
                        WorkflowName = item.WFNAME,
                        Message = new string[] { string.Format("Workflows mit \"BenutzerAblage\" werden nicht unterstützt.") },
                        PackageInfoError = ExportPackageInfoError.NOT_SUPPORTED

                    });

                }
                else
                {
                    Console.WriteLine("{0, 5}", "OK");

                    if (groups.Length == 0)
                    {
                        lstWfInfo.Add(new CWorkflowInfo()
                        {
                            SYS_ID = item.SYS_ID,
                            EntryTyp = EntryType.Error,
                            WorkflowName = item.WFNAME,
                            Message = new string[] { string.Format("Workflows ohne \"GruppenAblage\" werden nicht unterstützt.")},
                            PackageInfoError = ExportPackageInfoError.NO_GROUPS

                        });
                    }
                    else
                    {
                        // Only activities flagged by GetSendEmail count; the entry made from them
                        // is Info with NONE, so on its own it does not block the package.
                        EmailInfo[] arrItemEmailInfo = ExportWorkflow.GetSendEmail(sPath).Where(c => c.MustEditing == true).ToArray();
                        if (arrItemEmailInfo != null && arrItemEmailInfo.Length > 0)
                        {
                            // No entry for this item has been added yet at this point, so a match
                            // here can only come from an earlier pool item with the same SYS_ID,
                            // whose entry then gets this message appended.
                            CWorkflowInfo wfInfoTemp = lstWfInfo.Where(c => c.SYS_ID == item.SYS_ID).FirstOrDefault();
                            string sMsgEmailVariables = "";
                            // For example three flagged activities give the plural text with 3
                            // filled in; exactly one gives the fixed singular text.
                            if (arrItemEmailInfo.Length > 1)
                            {
                                sMsgEmailVariables = string.Format(
                                "In dem Workflow wurden {0} E-Mail-Aktivitäten gefunden, die personenbezogene Angaben enthalten. Der Exportvorgang wird abgebrochen!",
                                new object[]
                                {
                                    arrItemEmailInfo.Length
                                });
                            }
                            else
                            {
                                sMsgEmailVariables = string.Format(
                                "In dem Workflow wurde eine E-Mail-Aktivität gefunden, die personenbezogene Angaben enthält. Der Exportvorgang wird abgebrochen!", new object[]
                                {

                                });

                            }

                            if (wfInfoTemp == null)
                            {
                                lstWfInfo.Add(new CWorkflowInfo()
                                {
                                    SYS_ID = item.SYS_ID,
                                    EntryTyp = EntryType.Info,
                                    WorkflowName = item.WFNAME,
                                    Message = new string[] {
                                    sMsgEmailVariables},
                                    PackageInfoError = ExportPackageInfoError.NONE

                                });
                            }
                            else
                            {
                                List<string> lstMessage = new List<string>(wfInfoTemp.Message);
                                lstMessage.Add(sMsgEmailVariables);
                                wfInfoTemp.Message = lstMessage.ToArray();
                            }
                        }

                        // SetUserInput and InputSplit errors are added even when the e-mail step
                        // already made an Info entry, so such an item ends with two entries.
                        if (ExportWorkflow.GetSetUserInput(sPath).Where(c => c != "SYSTEMVAR.ABSENDER").ToArray().Length > 0)
                        {
                            lstWfInfo.Add(new CWorkflowInfo()
                            {
                                SYS_ID = item.SYS_ID,
                                EntryTyp = EntryType.Error,
                                WorkflowName = item.WFNAME,
                                Message = new string[] { string.Format("Workflows mit \"Benutzer-Datenübernahmen\" werden nicht unterstützt.") },
                                PackageInfoError = ExportPackageInfoError.NOT_SUPPORTED

                            });
                        }
                        else if (ExportWorkflow.GetInputSplit(sPath).Where(c => c != "SYSTEMVAR.ABSENDER").ToArray().Length > 0)
                        {
                            lstWfInfo.Add(new CWorkflowInfo()
                            {
                                SYS_ID = item.SYS_ID,
                                EntryTyp = EntryType.Error,
                                WorkflowName = item.WFNAME,
                                Message = new string[] { string.Format("Workflows mit \"Benutzer-Belegkostenerfassung\" werden nicht unterstützt.") },
                                PackageInfoError = ExportPackageInfoError.NOT_SUPPORTED

                            });
                        }
                        else if (ExportWorkflow.GetFieldInput(sPath).Where(c => c != "SYSTEMVAR.ABSENDER").ToArray().Length > 0)
                        {
                            // Here and in the two branches below the error is added only when no
                            // entry exists for this SYS_ID, so an Info entry from the e-mail step
                            // keeps it out. Input matches include InputSplit elements, but any
                            // non-system InputSplit user has already been caught by the branch
                            // above.
                            if (lstWfInfo.Where(c => c.SYS_ID == item.SYS_ID).FirstOrDefault() == null)
                            {
                                lstWfInfo.Add(new CWorkflowInfo()
                                {
                                    SYS_ID = item.SYS_ID,
                                    EntryTyp = EntryType.Error,
                                    WorkflowName = item.WFNAME,
                                    Message = new string[] { string.Format("Workflows mit \"Feldeingaben auf Benutzerebene\" werden nicht unterstützt.") },
                                    PackageInfoError = ExportPackageInfoError.NOT_SUPPORTED

                                });
                            }
                        }
                        else if (ExportWorkflow.GetFreigabe(sPath).Where(c => c != "SYSTEMVAR.ABSENDER").ToArray().Length > 0)
                        {
                            if (lstWfInfo.Where(c => c.SYS_ID == item.SYS_ID).FirstOrDefault() == null)
                            {
                                lstWfInfo.Add(new CWorkflowInfo()
                                {
                                    SYS_ID = item.SYS_ID,
                                    EntryTyp = EntryType.Error,
                                    WorkflowName = item.WFNAME,
                                    Message = new string[] { string.Format("Workflows mit \"Freigaben auf Benutzerebene\" werden nicht unterstützt.") },
                                    PackageInfoError = ExportPackageInfoError.NOT_SUPPORTED

                                });
                            }
                        }
                        else if (ExportWorkflow.GetKenntnisnahme(sPath).Where(c => c != "SYSTEMVAR.ABSENDER").ToArray().Length > 0)
                        {
                            if (lstWfInfo.Where(c => c.SYS_ID == item.SYS_ID).FirstOrDefault() == null)
                            {
                                lstWfInfo.Add(new CWorkflowInfo()
                                {
                                    SYS_ID = item.SYS_ID,
                                    EntryTyp = EntryType.Error,
                                    WorkflowName = item.WFNAME,
                                    Message = new string[] { string.Format("Workflows mit \"Kenntnisnahmen auf Benutzerebene\" werden nicht unterstützt.") },
                                    PackageInfoError = ExportPackageInfoError.NOT_SUPPORTED

                                });
                            }
                        }


                        else if (lstWfInfo.Where(c => c.SYS_ID == item.SYS_ID).FirstOrDefault() == null)
                        {
                            // Success is added only when neither the e-mail step nor an earlier
                            // item with the same SYS_ID has made an entry.
                            lstWfInfo.Add(new CWorkflowInfo()
                            {
                                SYS_ID = item.SYS_ID,
                                EntryTyp = EntryType.Success,
                                WorkflowName = item.WFNAME,
                                Message = new string[] { "Nichts zu beachten" },
                                PackageInfoError = ExportPackageInfoError.NONE

                            });

                        }
                    }

                    }
            }
            return lstWfInfo.ToArray();
        }

    }
}
