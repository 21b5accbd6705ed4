/*
 * Imports a zipped workflow package sent by a service caller. The incoming stream is copied to a
 * temporary file, rejected if over the size cap, unzipped into a fresh temporary folder, and its
 * WorkflowExportData.xml is read into a TemplateContainer. All later steps share one ODBC
 * connection: the package's archive field types are checked, a data template is chosen through
 * GetTemplateFromImportAction, and global data fields, archive index fields and template links are
 * added where missing. The selected workflow XAML files are then copied and registered in WFPOOL,
 * missing groups are created, and mandatory fields are added. Each step is logged into a shared
 * ProcessedAction list, and most failures set an error flag and return early.
 */
using Errors;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Types;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.Logging;
using UAManagement.Serializer;
using UAManagement.WorkflowManagment;
using Dralalio;
using System.Activities.Statements;
using System.Activities.Hosting;

namespace ApproveService
{
    public partial class ApproveService : IApproveService, WELTADOR.ServiceBase.IUniarchServiceBase, IDisposable
    {
        /// <summary>
        /// Returns an ImportWorkflowResult whose ErrorFlag and ErrorMessage describe the first
        /// failing step, whose ProcessedActions holds the step log, and whose Infos lists the
        /// imported workflows. Result is set to true only when every step has run to the end.
        /// </summary>
        public ImportWorkflowResult ImportWorkflowPackage(ImportWorkflowPackageInfo workflowPackage)
        {
            // Only the file name part of the package path is logged, together with the current
            // stack trace.
            PrintInfo(new System.Diagnostics.StackTrace(), new string[] { "- workflowPackage.Filename  :  " + Path.GetFileName(workflowPackage.FileName) });
            ImportWorkflowResult result = new ImportWorkflowResult();

            // NONE is the success marker; the check after GetTemplateFromImportAction compares
            // against it to detect a failure reported by that helper, so it must be set first.
            result.ErrorFlag = ImportWorkflowPackageError.NONE;
            result.ErrorMessage = string.Empty;

            // A single mutable action record is reused for every step; at each log point a new
            // ProcessedAction is built from it and appended, and action is then changed for the
            // next step.
            List<ProcessedAction> processedActions = new List<ProcessedAction>();
            ProcessedAction action = new ProcessedAction();

            /// Kopiere das Importpaket in das temp Verzeichnis
            string tempFilename = string.Empty;

            // GetTempFileName creates an empty file and returns its path, so the copy below opens
            // an existing zero-length file and appending starts at its first byte.
            tempFilename = Path.GetTempFileName();
            try
            {

                // The step text is set before copying so that a failure entry still names the
                // package.
                action.Action = string.Format("Schreiben des Import-Pakets {0}", Path.GetFileName(workflowPackage.FileName));

                // The caller's stream is read to its end here and is not closed by this method.
                Stream sourceStream = workflowPackage.FileByteStream;

                // Step labels are padded to 30 characters and status words to 5, so console output
                // lines up in two columns.
                Console.Write("{0, -30}", "Creating/Writing Stream");
                using (FileStream outputStream = File.Open(tempFilename, FileMode.Append))
                {
                    // Each read moves at most 60 * 1024 = 61,440 bytes.
                    byte[] buffer = new byte[60 * 1024];
                    int bytesRead;
                    // Read returns 0 only at the end of the stream, and only the bytes actually
                    // read are written; for example reads of 61,440 and then 38,560 bytes write a
                    // 100,000-byte file before the 0 ends the loop.
                    while ((bytesRead = sourceStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        outputStream.Write(buffer, 0, bytesRead);
                    }
                }
                Console.WriteLine("{0, 5}", "OK");
                // The step is marked OK only after the whole stream has been copied.
                action.Result = ActionResult.OK;
            }
            catch (Exception ex)
            {
                // A write failure sets WRITING_STREAM and logs to the UAS log pool, but does not
                // return; the size check below runs on whatever was written.
                result.ErrorMessage = ex.ToString();
                result.ErrorFlag = ImportWorkflowPackageError.WRITING_STREAM;
                action.ErrorMessage = string.Format("Fehler\nDetails : {0}", ex.ToString());
                processedActions.Add(new ProcessedAction(action));
                Console.WriteLine("{0, 5}", "Failed");
                UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.UAS).WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR, string.Format("ImportWorkflowPackage\n\tPakage : {0}\nFehler : {1}", workflowPackage.FileName, ex.ToString()));
            }

            // zu große Dateien ablehnen (ab 100MB )
            FileInfo info = new System.IO.FileInfo(tempFilename);
            // 104857600 is 100 × 1024 × 1024 bytes; the test is strictly greater, so a file of
            // exactly that size is accepted.
            if (info.Length > 104857600)
            {
                // The size rejection returns with the step log but leaves ErrorMessage unchanged.
                result.ErrorFlag = ImportWorkflowPackageError.FILE_TOO_BIG;
                action.ErrorMessage = "Die Dateigröße darf 100MB nicht übersteigen.";
                processedActions.Add(new ProcessedAction(action));
                result.ProcessedActions = processedActions.ToArray();
                return result;
            }

            processedActions.Add(new ProcessedAction(action));

            ZipFile zFile = null;
            try
            {
                // Opening the temporary file as a zip archive fails on anything that is not a
                // readable archive; the exception text is dropped and only UNZIP_PACKAGE is
                // reported.
                zFile = new ZipFile(tempFilename);
            }
            catch (Exception)
            {
                result.ErrorFlag = ImportWorkflowPackageError.UNZIP_PACKAGE;
                action.ErrorMessage = "Fehler beim entpacken des Workflowpakets.";
                processedActions.Add(new ProcessedAction(action));
                result.ProcessedActions = processedActions.ToArray();
                return result;
            }
            // The "N" format gives 32 hex digits with no hyphens, so each call gets its own
            // extraction folder under the system temp path and two imports do not share files.
            string tempFileName = Guid.NewGuid().ToString("N");
            string workflowConfigPath = Path.Combine(System.IO.Path.GetTempPath(), tempFileName);


            action.Action = string.Format("Erstelle Aufbereitungsordner {0}", tempFileName);
            try
            {
                // The folder is created only if it is missing; any exception ends the import with
                // the exception text as error message.
                if (!Directory.Exists(workflowConfigPath))
                {
                    Directory.CreateDirectory(workflowConfigPath);
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.ToString();
                action.ErrorMessage = ex.ToString();
                processedActions.Add(new ProcessedAction(action));
                action.Result = ActionResult.Fehlgeschlagen;
                result.ProcessedActions = processedActions.ToArray();
                return result;
            }
            action.Result = ActionResult.OK;
            processedActions.Add(new ProcessedAction(action));

            /// Entpacken des Pakets in den temp Ordner
            action.Action = string.Format("Entpacken des Import-Pakets {0}", Path.GetFileName(workflowPackage.FileName));
            try
            {
                // All archive entries are written below workflowConfigPath, and the archive is
                // then disposed so that it no longer holds the temporary file that is deleted
                // below.
                zFile.ExtractAll(workflowConfigPath);
                zFile.Dispose();
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.ToString();
                action.ErrorMessage = ex.ToString();
                // Errors while extracting are reported with the same UNZIP_PACKAGE flag as a
                // failure to open the archive.
                result.ErrorFlag = ImportWorkflowPackageError.UNZIP_PACKAGE;
                processedActions.Add(new ProcessedAction(action));
                action.Result = ActionResult.Fehlgeschlagen;
                result.ProcessedActions = processedActions.ToArray();
                return result;
            }
            action.Result = ActionResult.OK;
            processedActions.Add(new ProcessedAction(action));



            /// Entferne die temp Datei
            action.Action = string.Format("Löschen der temporären Datei {0}           ", Path.GetFileName(tempFilename));
            // Removing the transfer file is best effort: a failed delete is ignored and the step
            // is still recorded as OK.
            if (File.Exists(tempFilename))
            {
                try
                {
                    Console.Write("{0, -30}", "Delete Transfer Package");
                    File.Delete(tempFilename);
                    Console.WriteLine("{0, 5}", "OK");
                }
                catch (Exception)
                {

                }

            }
            action.Result = ActionResult.OK;
            processedActions.Add(new ProcessedAction(action));

            /// Deserialisierung der WorkflowExportData.xml
            TemplateContainer cnotp = null;

            // The package must carry WorkflowExportData.xml at the root of the extracted content;
            // its data drives every later step.
            string path = Path.Combine(workflowConfigPath, "WorkflowExportData.xml");
            action.Action = string.Format("Daten-Objekt aus der Datei {0} erstellen", Path.GetFileName(path));
            // If the file is absent, deserialization is skipped and cnotp stays null.
            if (File.Exists(path))
            {
                try
                {
                    // The deserialized TemplateContainer supplies the DataTemplate with its
                    // DataFields, the Workflows and the optional PflichtFelder used below.
                    cnotp = CXmlSerializer.Deserialize<TemplateContainer>(path);
                    action.Result = ActionResult.OK;
                }
                catch (Exception ex)
                {
                    result.ErrorMessage = ex.ToString();
                    action.ErrorMessage = ex.ToString();
                    processedActions.Add(new ProcessedAction(action));
                    action.Result = ActionResult.Fehlgeschlagen;
                    // A deserialization error ends the import with CREATE_DATA_OBJECT and the
                    // exception text.
                    result.ErrorFlag = ImportWorkflowPackageError.CREATE_DATA_OBJECT;
                    result.ProcessedActions = processedActions.ToArray();
                    Console.WriteLine("{0, 5}", "Failed");
                    return result;
                }
            }
            processedActions.Add(new ProcessedAction(action));



            // DataManager erstellen
            List<WFPoolItemInfo> workflowMetaInfos = new List<WFPoolItemInfo>();
            // One connection built from the ConnStrUD connection string is opened here and passed
            // to every database helper below; the using block disposes it on every return inside
            // it as well.
            using (OdbcConnection connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                connection.Open();
                action.Action = string.Format("Prüfe Datenfelder auf Komplikationen");

                // Liste bekannter Feldnamen
                List<string> arcFields = new List<string>();

                /// Prüfen der Datenfelder auf Komplikationen
                //
                // Ein DatenFeld kann nur auf ein ArcField zugeordnet werden
                foreach (WorkflowDataField field in cnotp.DataTemplate.DataFields)
                {
                    // Fields without an archive field name need no check and are never added to
                    // arcFields, so no archive field is created for them later.
                    if (string.IsNullOrWhiteSpace(field.ArcField))
                    {
                        continue;
                    }

                    // Prüfe ob das Feld in der Datenbank existiert
                    OdbcCommand cmd = new OdbcCommand("select count(*) from FELDER where NAME=?", connection);
                    // ODBC uses positional ? markers, so the empty parameter names do not matter
                    // and the order of the AddWithValue calls must follow the order of the
                    // markers.
                    cmd.Parameters.AddWithValue("", field.ArcField);
                    int count;
                    bool result2;
                    // The scalar count is converted to text and parsed; a count above zero means
                    // an archive field of that name already exists in FELDER.
                    result2 = int.TryParse(cmd.ExecuteScalar().ToString(), out count);
                    // For an existing name a second query counts rows with the same NAME but a
                    // different ART. Example: FELDER holds NAME X with ART 3; a package field
                    // mapped to X with FieldArt 3 gives 0 and is accepted, FieldArt 5 gives 1 and
                    // ends the import with FIELD_MISMATCH.
                    if (result2 && count > 0)
                    {
                        // Prüfe ob der Feldtyp bereits existiert
                        OdbcCommand cmd2 = new OdbcCommand("select count(*) from FELDER where NAME = ? and ART <> ?", connection);
                        cmd2.Parameters.AddWithValue("", field.ArcField);
                        // The package field's FieldArt is compared as its integer value against
                        // the ART column.
                        cmd2.Parameters.AddWithValue("", (int)field.FieldArt);

                        int count2;
                        result2 = int.TryParse(cmd2.ExecuteScalar().ToString(), out count2);
                        if (result2 && count2 <= 0)
                        {
                            // An existing archive field with a matching type is skipped here, so
                            // it is not put into arcFields and will not be created again.
                            continue;
                        }

                        // Reached when rows of another type exist or the second count could not be
                        // parsed.
                        action.ErrorMessage = string.Format("Fehler\nDetails : Es existieren mehrere Datentypen von dem Feld {0}", field.ArcField);
                        processedActions.Add(new ProcessedAction(action));
                        action.Result = ActionResult.Fehlgeschlagen;
                        result.ErrorFlag = ImportWorkflowPackageError.FIELD_MISMATCH;
                        result.ProcessedActions = processedActions.ToArray();
                        return result;
                    }

                    // arcFields therefore collects only archive field names that do not yet exist
                    // in FELDER; the global field loop below creates an archive field exactly for
                    // these names.
                    arcFields.Add(field.ArcField);
                }


                action.Result = ActionResult.OK;
                processedActions.Add(new ProcessedAction(action));

                // DataTemplate Modifikation
                action.Action = string.Format("Prüfe Template");
                /// Prüfen der Datenfelder auf Komplikationen
                //
                // Ausgabelistenobjekt
                CWFDataTemplate dataTemplate = null;
                // Only APPEND gets a pre-check: if a template with the package template's name
                // exists and CompareTemplates reports a difference, the option on the caller's
                // package object is downgraded to NONE before the template is chosen.
                switch (workflowPackage.ImportTemplateOption)
                {
                    case ImportWorkflowTemplateOption.APPEND:
                        {
                            // Existenz prüfen
                            CWFDataTemplate dataTemplateExists = Types.CWFDataTemplate.GetTemplateByName(_sysContext, cnotp.DataTemplate.Name, connection);
                            if (dataTemplateExists != null)
                            {
                                // Alle Felder der Template prüfen
                                BoolResult compareResult = CompareTemplates(WFD_GetDataTemplate(dataTemplateExists.Guid), cnotp.DataTemplate);
                                if (!compareResult.Result)
                                {
                                    workflowPackage.ImportTemplateOption = ImportWorkflowTemplateOption.NONE;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }


                // The nullable option's Value is passed on; the helper can change the step log and
                // the result through ref, and a failure shows up only as an ErrorFlag other than
                // NONE.
                dataTemplate = GetTemplateFromImportAction(cnotp, workflowPackage.ImportTemplateOption.Value, ref processedActions, ref result, connection);
                if (result.ErrorFlag != ImportWorkflowPackageError.NONE)
                {
                    return result;
                }

                // Datenfelder prüfen / erstellen
                Types.CWFDataField dataField = null;


                processedActions.Add(new ProcessedAction(action));
                action.Action = string.Format("Prüfe Globale Felder");
                // Information entries mark the start of a group of steps rather than a step
                // outcome.
                action.Result = ActionResult.Information;

                processedActions.Add(new ProcessedAction(action));


                // Lade alle nach der Art sortiere Liste der DataFields
                Types.CWFDataFieldCollection workflowFields = new CWFDataFieldCollection(_sysContext);
                // The global field list is loaded once before the loop and is used only to find
                // fields that already existed before this import.
                workflowFields.LoadFromDB(connection);

                /**
                 * Es werden die globalen DatenFelder in den Datenbanktabellen überprüft und gegebenenfalls hinzugefügt (siehe Workflowpaket).
                 * Man unterscheidet:
                 *                      - Einstellungen von Datenfeldern
                 *                      - Zuordnung auf Archivfelder
                 */
                foreach (WorkflowDataField dFields in cnotp.DataTemplate.DataFields)
                {
                    // aufbereiten des Action Names

                    bool result3;

                    action.Action = string.Format("->> Globales DatenFeld {0}          ", dFields.Name);
                    // The package stores the field type as text; it is converted to a Type for the
                    // CWFDataField constructor.
                    Type type = GetTypeFromString(dFields.Typ);

                    // exportField carries the package's own Guid, name, archive field, field kind,
                    // label and template Guid.
                    Types.CWFDataField exportField = new Types.CWFDataField(dFields.Guid, dFields.Name, type, dFields.ArcField, dFields.FieldTypesEnum, dFields.FieldLabel, dFields.TemplateGuid, connection);


                    Console.Write("{0, -30}", string.Format("DataField : {0}", dFields.Name));

                    // Feld aus dem Paket in den bereits vorhandenen Feldern suchen
                    Types.CWFDataField existField = workflowFields.DataFields.Cast<Types.CWFDataField>().Where(c => c.FieldArt == exportField.FieldArt && c.Name == exportField.Name).FirstOrDefault();

                    // Das Feld existiert in den globalen DatenFeld Einstellungen
                    if (existField != null)
                    {
                        Console.WriteLine("{0, 5}", "EXISTS");
                        action.Result = ActionResult.Existiert;
                        processedActions.Add(new ProcessedAction(action));
                        // Vergleich der Datenfelder in den Feldereinstellungen
                        // Diese sollten identisch sein
                        Types.CWFDataField existFieldWithConflict = workflowFields.DataFields.Cast<Types.CWFDataField>().Where(c => c.FieldArt == exportField.FieldArt && c.Name == exportField.Name && c.ArcField != exportField.ArcField).FirstOrDefault();

                        if (existFieldWithConflict != null)
                        {
                            action.Action = string.Format("Die Archivfeld Zuordnung unterscheiden sich.\nZiel-System : Datenfeld : {0} - Archivfeld : {1}\nQuell-System : Datenfeld : {2} - Archivfeld : {3}", existFieldWithConflict.Name, existFieldWithConflict.ArcField, dFields.Name, dFields.ArcField);
                            action.Result = ActionResult.Fehlgeschlagen;
                            processedActions.Add(new ProcessedAction(action));

                            result.ErrorMessage = string.Format("Die Archivfeld Zuordnung unterscheidet sich, das Datenfeld {0}\nkann nicht angelegt werden.", existFieldWithConflict.Name);
                            result.ErrorFlag = ImportWorkflowPackageError.CREATE_DATAFIELD;
                            result.ProcessedActions = processedActions.ToArray();


                            return result;
                        }

                        // The existing global field, not the package field, is kept in dataField,
                        // so the template is linked to the target system's field and its Guid.
                        dataField = existField;
                    }
                    else
                    {

                        try
                        {
                            action.Result = ActionResult.Fehlend;
                            processedActions.Add(new ProcessedAction(action));

                            action.Action = string.Format("\tErstelle DatenFeld");
                            Console.WriteLine("{0, 5}", "NOT_EXISTS - Creating DataField");
                            // A freshly loaded collection is used for the insert, and the new
                            // global field keeps the Guid from the package.
                            Types.CWFDataFieldCollection fc = new CWFDataFieldCollection(_sysContext);
                            fc.LoadFromDB(connection);
                            fc.InsertField(exportField, connection);

                            /// Globales Datenfeld erstellen


                            /// Prüfen ob das ArcField schon vorhanden ist

                            string tmp = arcFields.Where(c => c == dFields.ArcField).FirstOrDefault();
                            // The newly inserted field is the one later linked to the template.
                            dataField = exportField;

                            action.Action = string.Format("ArchivFeld");
                            // The name is found in arcFields only when the earlier check saw no
                            // archive field of that name in FELDER, so only then is an archive
                            // index field created.
                            if (!string.IsNullOrWhiteSpace(tmp))
                            {
                                action.Result = ActionResult.Fehlend;
                                processedActions.Add(new ProcessedAction(action));

                                // The new archive field gets a fixed ARO path, zero positions and
                                // empty texts; its ART is the package FieldArt, the same value the
                                // type check above compared with.
                                FeldInfo create = new FeldInfo();
                                create.ARO = "SYSTEM:WORKFLOWS:DATENFELDER";
                                create.Name = dFields.ArcField;
                                create.XA = 0;
                                create.YA = 0;
                                create.XE = 0;
                                create.YE = 0;
                                create.ART = (int)dFields.FieldArt;
                                create.TAB = 0;
                                create.INFO = "";
                                create.INDEX_BEZ = "";
                                create.BESCHREIBUNG = "";
                                create.DBPWD = "";
                                create.DBUSER = "";

                                // APPENDED_FLAG mirrors HasAppendedField as 1 or 0.
                                if (dFields.HasAppendedField)
                                {
                                    create.APPENDED_FLAG = 1;
                                }
                                else
                                {
                                    create.APPENDED_FLAG = 0;
                                }

                                action.Action = string.Format("\tErstelle ArcField {0}", dFields.ArcField);
                                /// ArcField erstellen
                                BoolResult addFieldResult = UAManagement.Archiv.Feld.AddNewIndexField(create, _sysContext.Data.DBContext.DbType, connection, false, true);
                                // Creation counts as failed only when Result is false and an Error
                                // is attached; a false result without an Error is treated as
                                // success.
                                if (!addFieldResult.Result && addFieldResult.Error != null)
                                {
                                    action.Result = ActionResult.Fehlgeschlagen;
                                    action.ErrorMessage = addFieldResult.Error.ErrorMsg;
                                    result.ErrorMessage = addFieldResult.Error.ErrorMsg;

                                    processedActions.Add(new ProcessedAction(action));

                                    result.ErrorFlag = ImportWorkflowPackageError.CREATE_ARC_FIELD;
                                    result.ProcessedActions = processedActions.ToArray();
                                    return result;
                                }
                                action.Result = ActionResult.OK;
                                processedActions.Add(new ProcessedAction(action));
                            }
                            else
                            {
                                // Existiert is logged when the archive field is not in arcFields,
                                // that is when it already existed or the field has no archive
                                // field name.
                                action.Result = ActionResult.Existiert;
                                processedActions.Add(new ProcessedAction(action));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception while inserting the global field or its archive field
                            // ends the import with CREATE_ARC_FIELD, even when the global field
                            // insert threw.
                            result.ErrorMessage = ex.ToString();
                            processedActions.Add(new ProcessedAction(action));
                            result.ErrorFlag = ImportWorkflowPackageError.CREATE_ARC_FIELD;
                            result.ProcessedActions = processedActions.ToArray();
                            return result;
                        }
                    }

                    // DatenFeld zur Template hinzufügen
                    Types.CWFDataField existTemplateField = dataTemplate.DataFields.Cast<Types.CWFDataField>().Where(c => c.FieldArt == exportField.FieldArt && c.Name == exportField.Name).FirstOrDefault();

                    Console.Write("{0, -30}", string.Format("DataFieldInTemplate : {0}", dFields.Name));
                    action.Action = "Prüfe Datenfeld in der Template";
                    if (existTemplateField == null)
                    {
                        action.Result = ActionResult.Fehlend;
                        processedActions.Add(new ProcessedAction(action));
                        action.Action = string.Format("Erstelle Datenfeld {0}", dFields.Name);
                        Console.WriteLine("{0, 5}", "NOT_EXIST");
                        // aktualisieren der Template
                        Console.Write("{0, -30}", string.Format("Insert DataField2Template : {0}", dFields.Name));

                        // insertResult starts as OK, so without a template no insert is made and
                        // the step is treated as successful.
                        Types.CWFDataTemplate.Result insertResult = CWFDataTemplate.Result.OK;
                        if (dataTemplate != null)
                        {
                            Console.Write(string.Format("{0, -30}", string.Format("Insert FeldName : {0}", exportField.Name)));

                            // dataField is either the pre-existing global field or the one just
                            // inserted, depending on the branch above.
                            insertResult = dataTemplate.InsertField(dataField, connection);

                            if (CWFDataTemplate.Result.OK == insertResult)
                            {
                                Console.WriteLine("{0, 5}", string.Format("OK"));
                            }
                            else
                            {
                                Console.WriteLine("{0, 5}", string.Format("{0}", result.ToString()));
                            }
                        }


                        // These four codes end the import with UPDATE_TEMPLATE; OK and any other
                        // value fall through and the step is logged as OK.
                        switch (insertResult)
                        {
                            case CWFDataTemplate.Result.FIELD_ALREADY_EXISTS:
                            case CWFDataTemplate.Result.ARCFIELD_ALREADY_EXISTS:
                            case CWFDataTemplate.Result.CONNECTION_ERROR:
                            case CWFDataTemplate.Result.INSERT_FIELD_ERROR:
                                {
                                    Console.WriteLine("{0, 5}", "Failed {0}", insertResult.ToString());
                                    action.Result = ActionResult.Fehlgeschlagen;
                                    action.ErrorMessage = "Fehler beim Aktualisieren der Template";
                                    result.ErrorMessage = "Fehler beim Aktualisieren der Template";
                                    processedActions.Add(new ProcessedAction(action));
                                    result.ErrorFlag = ImportWorkflowPackageError.UPDATE_TEMPLATE;
                                    result.ProcessedActions = processedActions.ToArray();
                                    return result;
                                }
                            case CWFDataTemplate.Result.OK:
                                Console.WriteLine("{0, 5}", "OK");
                                action.Result = ActionResult.OK;
                                break;
                            default:
                                break;
                        }
                        action.Result = ActionResult.OK;
                        processedActions.Add(new ProcessedAction(action));
                    }
                    else
                    {
                        action.Result = ActionResult.Existiert;
                        processedActions.Add(new ProcessedAction(action));
                        Console.WriteLine("{0, 5}", "EXISTS");
                    }


                }
                action.Action = "Aktualisieren der XAML Template";
                // The XAML template is rebuilt from the data template only for BUILD_NEW; an
                // APPEND option downgraded to NONE above never reaches this.
                if (workflowPackage.ImportTemplateOption.HasValue && workflowPackage.ImportTemplateOption.Value == ImportWorkflowTemplateOption.BUILD_NEW)
                {
                    // The rebuild reports success as a bool; false ends the import with
                    // UPDATE_TEMPLATE.
                    if (!WFD_TemplateBuilderUpdateDataTemplate(dataTemplate.Guid))
                    {
                        action.Result = ActionResult.Fehlgeschlagen;
                        action.ErrorMessage = "Fehler beim Aktualisieren der XAML Template";
                        result.ErrorMessage = "Fehler beim Aktualisieren der XAML Template";
                        processedActions.Add(new ProcessedAction(action));
                        result.ErrorFlag = ImportWorkflowPackageError.UPDATE_TEMPLATE;
                        result.ProcessedActions = processedActions.ToArray();
                        return result;
                    }
                    else
                    {
                        action.Result = ActionResult.OK;
                    }
                }

                processedActions.Add(new ProcessedAction(action));

                Console.WriteLine(string.Format("Prüfe Workflow auswahl"));

                /**
                 * Es wird geprüft ob der Workflow mit den in der Template hinterlegten Datenfeldern übereinstimmt
                 * Falls andere DatenFelder in dem Workflow hinterlegt sind, wird der Workflow verworfen.
                 * (Es existiert zwzr dieses Szenario nicht, schaden kann es aber auch nicht.)
                 */

                List<WorkflowContainer> workflows = new List<WorkflowContainer>();
                // Only workflows whose SYS_ID is in WorkflowsToImport are imported, in that list's
                // order; unknown IDs are skipped, and a null or empty list imports only the
                // template and fields.
                if (workflowPackage.WorkflowsToImport != null && workflowPackage.WorkflowsToImport.Length > 0)
                {
                    foreach (string workflowID in workflowPackage.WorkflowsToImport)
                    {
                        Console.WriteLine("WorkflowId : {0}", workflowID);
                        WorkflowContainer workflowEntry = cnotp.Workflows.Cast<WorkflowContainer>().Where(c => c.PoolItemInfo.SYS_ID == workflowID).FirstOrDefault();
                        if (workflowEntry != null)
                        {
                            Console.WriteLine("\tWorkflowName : {0}", workflowEntry.PoolItemInfo.WFNAME);
                            workflows.Add(workflowEntry);
                        }
                    }
                }

                // Es könne durch einen Patch doppelte Gruppen existieren.
                //Dadurch kann es passieren, dass diese falsch zugeordnet werden.
                Dictionary<string, string> groupAssign = new Dictionary<string, string>();

                foreach (WorkflowContainer container in workflows)
                {
                    // Hole die Ausgabelisten-Astellungen aus dem Workflow (XAML)
                    string workflowXamlPath = Path.Combine(workflowConfigPath, container.PoolItemInfo.XAML);
                    // The XAML name from the package is combined with the extraction folder and
                    // must resolve inside it; a name such as a parent-relative or absolute path is
                    // rejected and the workflow is dropped, not the whole import.
                    if (!IsInsideFolder(workflowConfigPath, workflowXamlPath))
                    {
                        action.Action = string.Format("Ungültiger Workflow-Pfad {0}", container.PoolItemInfo.XAML);
                        action.Result = ActionResult.Fehlgeschlagen;
                        processedActions.Add(new ProcessedAction(action));

                        action.Action = string.Format("{0} wird entfernt", container.PoolItemInfo.WFNAME);
                        action.Result = ActionResult.Information;
                        processedActions.Add(new ProcessedAction(action));
                        continue;
                    }
                    // The workflow's input arguments are read from its extracted XAML file for the
                    // comparison below.
                    string[] workflowInArguments = ExportWorkflow.GetWorkflowInArguments(workflowXamlPath);
                    action.Action = string.Format("Prüfe {0}", container.PoolItemInfo.WFNAME);
                    action.Result = ActionResult.Information;
                    processedActions.Add(new ProcessedAction(action));

                    action.Action = "Vergleiche Template-Datenfelder mit Workflow-Datenfeldern";
                    // Überprüfe ob die Anzahl der Datenfelder gleich bleibt
                    if (cnotp.DataTemplate.DataFields.Length != workflowInArguments.Length)
                    {
                        // Only the counts are compared, not names; for example a template with 5
                        // data fields and a workflow with 4 arguments drops that workflow and goes
                        // on with the next one.
                        action.Result = ActionResult.Fehlgeschlagen;
                        processedActions.Add(new ProcessedAction(action));

                        action.Action = string.Format("{0} wird entfernt", container.PoolItemInfo.WFNAME);
                        action.Result = ActionResult.Information;
                        processedActions.Add(new ProcessedAction(action));
                        continue;
                    }

                    action.Result = ActionResult.OK;
                    processedActions.Add(new ProcessedAction(action));

                    // The heading entry is written only when the workflow carries at least one
                    // group.
                    if (container.Groups.Length > 0)
                    {
                        action.Action = string.Format("Prüfe Gruppen");
                        action.Result = ActionResult.Information;
                        processedActions.Add(new ProcessedAction(action));
                    }
                    // Lege alle Template Gruppen an
                    foreach (GroupInfos gi in container.Groups)
                    {
                        action.Action = string.Format("->> Gruppe {0}", gi.Name);
                        Console.Write("{0, -30}", string.Format("Get Group : {0}", gi.Name));

                        // Groups are looked up by name on the shared connection; an existing group
                        // is reused and not changed.
                        UAManagement.FENSAREX.GruppenInfo existsGroup = UAManagement.FENSAREX.Gruppe.GetByName(gi.Name, connection, false);
                        if (existsGroup != null)
                        {
                            if (existsGroup.NAME != gi.Name && !groupAssign.ContainsKey(gi.Name))
                            {
                                groupAssign.Add(gi.Name, existsGroup.NAME);
                            }
                            Console.WriteLine("{0, 5}", "EXISTS");
                            action.Result = ActionResult.Existiert;
                            processedActions.Add(new ProcessedAction(action));
                            // This continue moves to the next group of the same workflow, not to
                            // the next workflow.
                            continue;
                        }
                        else
                        {
                            Console.WriteLine("{0, 5}", "NOT_EXISTS");
                            action.Result = ActionResult.Fehlend;
                            processedActions.Add(new ProcessedAction(action));
                            action.Action = string.Format("Erstelle Gruppe {0}", gi.Name);
                            Console.Write("{0, -30}", string.Format("Create Group : {0}", gi.Name));
                            // Gruppe erstellen
                            UAManagement.FENSAREX.GlobaleRechteInfo globalePermissions = new UAManagement.FENSAREX.GlobaleRechteInfo();
                            // A missing description is replaced by the group name, and new groups
                            // are created with a default global rights object.
                            UAManagement.FENSAREX.GruppenInfo gResult = UAManagement.FENSAREX.Gruppe.Create(gi.Name, gi.Description == null ? gi.Name : gi.Description, globalePermissions, connection);
                            // Creation fails only when a result is returned with an Error set; a
                            // null result is treated as success.
                            if (gResult != null && gResult.Error != null)
                            {
                                Console.WriteLine("{0, 5}", "Failed");
                                action.Result = ActionResult.Fehlgeschlagen;
                                action.ErrorMessage = gResult.Error.ErrorMsg;
                                result.ErrorMessage = gResult.Error.ErrorMsg;
                                processedActions.Add(new ProcessedAction(action));
                                result.ErrorFlag = ImportWorkflowPackageError.CREATE_GROUP;
                                result.ProcessedActions = processedActions.ToArray();
                                return result;
                            }
                            action.Result = ActionResult.OK;
                            processedActions.Add(new ProcessedAction(action));
                            Console.WriteLine("{0, 5}", "OK");
                        }
                    }


                    /**
                     * Den Workflow in das WorkflowPaket kopieren
                     */
                    action.Action = string.Format("Kopiere Workflow {0}", container.PoolItemInfo.XAML);

                    OdbcCommand cmds = null;
                    WFPoolItemInfoExt lastRevisionToInsert = null;
                    string destinationPath = "";
                    string originalPath = "";
                    string tempGuid = "";
                    // If a workflow of this name already has a revision, the new row continues
                    // that revision line; both branches otherwise compute the same destination
                    // path and a new 32-digit ID.
                    lastRevisionToInsert = GetLastRevisionsFromName(container.PoolItemInfo.WFNAME);
                    if (lastRevisionToInsert != null)
                    {
                        destinationPath = GetFreeWorkflowName(container.PoolItemInfo.WFNAME + ".xaml");
                        tempGuid = Guid.NewGuid().ToString("N");
                    }
                    else
                    {
                        destinationPath = GetFreeWorkflowName(container.PoolItemInfo.WFNAME + ".xaml");
                        tempGuid = Guid.NewGuid().ToString("N");
                    }

                    // The source is the extracted XAML already checked by IsInsideFolder.
                    originalPath = workflowXamlPath;

                    Console.Write("{0, -30}", string.Format("Copy WF : {0}", container.PoolItemInfo.WFNAME));
                    try
                    {
                        // An existing destination file is left untouched and the step is marked
                        // Existiert; the database row is still inserted and points at that file
                        // name.
                        if (!File.Exists(destinationPath))
                        {
                            File.Copy(originalPath, destinationPath);

                            Console.WriteLine("{0, 5}", "OK");
                            action.Result = ActionResult.OK;
                        }
                        else
                        {
                            Console.WriteLine("{0, 5}", "Exists");
                            action.Result = ActionResult.Existiert;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("{0, 5}", "Failed");
                        action.Result = ActionResult.Fehlgeschlagen;
                        action.ErrorMessage = ex.ToString();
                        processedActions.Add(new ProcessedAction(action));
                        result.ErrorMessage = ex.ToString();
                        result.ErrorFlag = ImportWorkflowPackageError.COPY_WORKFLOW;
                        result.ProcessedActions = processedActions.ToArray();
                        return result;
                    }
                    // The package's SYS_ID is replaced by the new ID so the imported row never
                    // reuses the source system's ID, and XAML keeps only the file name of the
                    // destination.
                    container.PoolItemInfo.SYS_ID = tempGuid;
                    container.PoolItemInfo.XAML = System.IO.Path.GetFileName(destinationPath);
                    processedActions.Add(new ProcessedAction(action));

                    action.Action = string.Format("Workflow in die Datenbank einfügen");
                    Console.Write("{0, -30}", string.Format("\nInsert Db PoolItem "));
                    cmds = new OdbcCommand("", connection);

                    // The eight ? markers take the parameters below in order; INACTIV is written
                    // as 1 for every imported workflow.
                    cmds.CommandText = "INSERT INTO WFPOOL(SYS_ID, TEMPLATE_ID, NAME, XAML,INACTIV,SYSTEM_WORKFLOW, BASE_ID, REVISION) VALUES (?,?,?,?,?,?,?,?)";

                    cmds.Parameters.AddWithValue("", container.PoolItemInfo.SYS_ID);
                    cmds.Parameters.AddWithValue("", dataTemplate.Guid);
                    cmds.Parameters.AddWithValue("", container.PoolItemInfo.WFNAME);
                    cmds.Parameters.AddWithValue("", System.IO.Path.GetFileName(container.PoolItemInfo.XAML));
                    cmds.Parameters.AddWithValue("", 1);
                    cmds.Parameters.AddWithValue("", container.PoolItemInfo.SYSTEM_WORKFLOW ? 1 : 0);
                    // Example: with no earlier revision, BASE_ID is the new SYS_ID and REVISION is
                    // 0; with an earlier revision 2, BASE_ID is that row's SYS_ID and REVISION is
                    // 3.
                    cmds.Parameters.AddWithValue("", lastRevisionToInsert == null ? tempGuid : lastRevisionToInsert.SYS_ID);
                    cmds.Parameters.AddWithValue("", lastRevisionToInsert == null ? 0 : lastRevisionToInsert.REVISION + 1);
                    try
                    {
                        // Zero affected rows is logged as failed but the import goes on; only an
                        // exception ends it with DB_INSERT_WF.
                        if (cmds.ExecuteNonQuery() > 0)
                        {
                            Console.WriteLine("{0, 5}", "OK");
                            action.Result = ActionResult.OK;
                        }
                        else
                        {
                            Console.WriteLine("{0, 5}", "Failed");
                            action.Result = ActionResult.Fehlgeschlagen;
                        }
                    }
                    catch (Exception ex)
                    {
                        action.ErrorMessage = ex.ToString();
                        processedActions.Add(new ProcessedAction(action));
                        result.ErrorMessage = ex.ToString();
                        result.ErrorFlag = ImportWorkflowPackageError.DB_INSERT_WF;
                        result.ProcessedActions = processedActions.ToArray();
                        return result;
                    }
                    processedActions.Add(new ProcessedAction(action));

                    /// Workflow an die Liste der zu erstellen WFPOOleintrege hinzufügen
                    workflowMetaInfos.Add(container.PoolItemInfo);
                }
                // Mandatory fields are optional in the package; without them this section is
                // skipped.
                if (cnotp.PflichtFelder != null)
                {

                    // The field list is reloaded after the field loop so that global fields
                    // inserted during this import can be found by name.
                    Types.CWFDataFieldCollection currentFieldCollection = new CWFDataFieldCollection(_sysContext);
                    currentFieldCollection.LoadFromDB(connection);

                    // PflichtFeld zur Template hinzufügen
                    // Pflichtfelder bestehender Templates abrufen
                    UAManagement.WorkflowManagment.WFPflichtfeldInfos tmpPflichtfelder = CWF_Pflichtfelder.GetByTemplate_ID(dataTemplate.Guid, connection);

                    action.Action = string.Format("Prüfe Pflichtfelder der Template");
                    action.Result = ActionResult.Information;
                    processedActions.Add(new ProcessedAction(action));

                    // Entries with Art equal to 100 are handled in the second loop as split
                    // mandatory fields; all others are handled first and looked up by name.
                    UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo[] dField = cnotp.PflichtFelder.Where(c => c.Art == 100).ToArray();
                    UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo[] sField = cnotp.PflichtFelder.Where(c => c.Art != 100).ToArray();

                    foreach (UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo pflichtfeld in sField)
                    {
                        // Aufbereiten des Acton Namens
                        action.Action = string.Format("->> Pflichtfeld {0}          ", pflichtfeld.FeldName);

                        // Prüfe ob der Feldname der Datenfeldtemplate in den bereits auf das Archivfeld zugewiesenen Feldnamen vorhanden ist

                        UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo exists = tmpPflichtfelder.Felder.Where(c => c.FeldName == pflichtfeld.FeldName).FirstOrDefault();
                        Console.WriteLine("\nPflichtfeld im Container:");
                        if (exists != null)
                        {
                            action.Result = ActionResult.Existiert;
                            processedActions.Add(new ProcessedAction(action));
                            Console.WriteLine("\nPflichtfeld in der DB:");
                        }
                        else
                        {
                            action.Result = ActionResult.Fehlend;
                            processedActions.Add(new ProcessedAction(action));
                            Console.WriteLine("\nPflichtfeld in der DB: INSERT PFLICHTFELD");
                            // Pflichtfeld nicht vorhanden, es wird hinzugefügt.

                            // Datenfeld holen um die guid zu holen
                            CWFDataField dataFieldTmp = currentFieldCollection.DataFields.Where(c => c.Name == pflichtfeld.FeldName).FirstOrDefault();

                            action.Action = string.Format("\tErstelle Pflichtfeld {0}", pflichtfeld.FeldName);

                            // Each new mandatory field record gets a new 32-digit ID and is bound
                            // to the chosen template.
                            BoolResult resultTmp = CWF_Pflichtfelder.Create(Guid.NewGuid().ToString("N"), dataTemplate.Guid, dataFieldTmp.Guid, pflichtfeld.FeldName, connection);
                            // Only an attached Error ends the import, with
                            // DB_TEMPLATE_PFLICHTFELDER.
                            if (resultTmp.Error != null)
                            {
                                action.Result = ActionResult.Fehlgeschlagen;
                                action.ErrorMessage = resultTmp.Error != null ? "Fehler beim Hinzufügen des Pflichtfeldes: " + resultTmp.Error.ErrorMsg : "Undefinierter Fehler beim Hinzufügen des Pflichtfeldes " + pflichtfeld.FeldName;
                                processedActions.Add(new ProcessedAction(action));
                                result.ErrorMessage = resultTmp.Error != null ? "Fehler beim Hinzufügen des Pflichtfeldes: " + resultTmp.Error.ErrorMsg : "Undefinierter Fehler beim Hinzufügen des Pflichtfeldes " + pflichtfeld.FeldName;
                                result.ErrorFlag = ImportWorkflowPackageError.DB_TEMPLATE_PFLICHTFELDER;
                                result.ProcessedActions = processedActions.ToArray();
                                action.Result = ActionResult.Fehlgeschlagen;
                                return result;
                            }
                            action.Result = ActionResult.OK;
                            processedActions.Add(new ProcessedAction(action));
                        }
                    }

                    action.Action = string.Format("Prüfe Split-Pflichtfelder der Template");
                    action.Result = ActionResult.Information;
                    processedActions.Add(new ProcessedAction(action));

                    // The same loop variable now walks the Art 100 entries.
                    sField = dField;

                    foreach (UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo pflichtfeld in sField)
                    {
                        // Aufbereiten des Acton Namens
                        action.Action = string.Format("->> Pflichtfeld {0}          ", pflichtfeld.FeldName);

                        // Prüfe ob der Feldname der Datenfeldtemplate in den bereits auf das Archivfeld zugewiesenen Feldnamen vorhanden ist

                        UAManagement.WorkflowManagment.WFPflichtfeldInfos.WFPflichtFeldInfo exists = tmpPflichtfelder.Felder.Where(c => c.FeldName == pflichtfeld.FeldName).FirstOrDefault();
                        Console.WriteLine("\nPflichtfeld im Container:");
                        if (exists != null)
                        {
                            action.Result = ActionResult.Existiert;
                            processedActions.Add(new ProcessedAction(action));
                            Console.WriteLine("\nPflichtfeld in der DB:");
                        }
                        else
                        {
                            action.Result = ActionResult.Fehlend;
                            processedActions.Add(new ProcessedAction(action));
                            Console.WriteLine("\nPflichtfeld in der DB: INSERT PFLICHTFELD");
                            // Pflichtfeld nicht vorhanden, es wird hinzugefügt.

                            // Datenfeld holen um die guid zu holen
                            CWFDataField dataFieldTmp = currentFieldCollection.DataFields.Where(c => c.FieldArt == UAManagement.Helpers.enumMaskenElemente.Splitfeld_Schluesselws).FirstOrDefault();

                            action.Action = string.Format("\tErstelle Pflichtfeld {0}", pflichtfeld.FeldName);

                            BoolResult resultTmp = CWF_Pflichtfelder.Create(Guid.NewGuid().ToString("N"), dataTemplate.Guid, dataFieldTmp.Guid, pflichtfeld.FeldName, connection);
                            if (resultTmp.Error != null)
                            {
                                action.Result = ActionResult.Fehlgeschlagen;
                                action.ErrorMessage = resultTmp.Error != null ? "Fehler beim Hinzufügen des Pflichtfeldes: " + resultTmp.Error.ErrorMsg : "Undefinierter Fehler beim Hinzufügen des Pflichtfeldes " + pflichtfeld.FeldName;
                                processedActions.Add(new ProcessedAction(action));
                                result.ErrorMessage = resultTmp.Error != null ? "Fehler beim Hinzufügen des Pflichtfeldes: " + resultTmp.Error.ErrorMsg : "Undefinierter Fehler beim Hinzufügen des Pflichtfeldes " + pflichtfeld.FeldName;
                                result.ErrorFlag = ImportWorkflowPackageError.DB_TEMPLATE_PFLICHTFELDER;
                                result.ProcessedActions = processedActions.ToArray();
                                action.Result = ActionResult.Fehlgeschlagen;
                                return result;
                            }
                            action.Result = ActionResult.OK;
                            processedActions.Add(new ProcessedAction(action));
                        }
                    }
                }

            }

            // Remove TempDir
            if (Directory.Exists(workflowConfigPath))
            {
                try
                {
                    // The extraction folder and all its files are removed recursively after the
                    // connection is closed; a failed delete is ignored.
                    Directory.Delete(workflowConfigPath, true);
                }
                catch (Exception)
                {

                }
            }

            // Workflow infos are built from the server's workflow directory and the pool items
            // inserted above.
            result.Infos = ExportWorkflow.GetWorkflowInfos(this._serverConfig.WorkflowDir, workflowMetaInfos.ToArray());
            result.ProcessedActions = processedActions.ToArray();
            // Success is reported only after every step ran without an early return.
            result.Result = true;
            return result;
        }

        /// <summary>
        /// Checks whether path resolves to baseFolder or a location below it, after both are made
        /// absolute.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            try
            {
                // A single trailing separator is forced onto the base so that a sibling folder
                // with a longer name does not match; for example a base of C:\tmp\abc does not
                // accept C:\tmp\abcdef\x.xaml.
                string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path);
                // The prefix comparison ignores case.
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Paths that cannot be resolved, for example because of invalid characters, count
                // as outside the folder.
                return false;
            }
        }



    }
}
