/*
 * Declares marker types that give a PropertyGrid property a path-picking editor and a converter
 * for free text, and also the editor that opens a save-file dialog. The save editor takes the file
 * filter from a FileDialogOptions attribute among the property's unhandled attributes, if one is
 * present. It starts in the folder of the current path when that folder exists. It returns the
 * chosen path, or the old value when the dialog is cancelled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.IO;

namespace common_cs.AppSettings
{
    /// <summary>
    /// Each marker class is empty; its Editor and TypeConverter attributes carry all of the
    /// behaviour.
    /// </summary>
    [Editor(typeof(FolderBrowseUITypeEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(EditableTextBoxConverter))]
    public class FolderBrowseEditor
    {
        public FolderBrowseEditor()
            : base()
        {            
        }
    }

    [Editor(typeof(OpenFilePathEditorUITypeEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(EditableTextBoxConverter))]
    public class OpenFilePathEditor
    {
        public OpenFilePathEditor()
            : base()
        {            
        }
    }


    [Editor(typeof(SaveFilePathEditorUITypeEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(EditableTextBoxConverter))]
    public class SaveFilePathEditor
    {
        public SaveFilePathEditor()
            : base()
        {            
        }
    }

    public class SaveFilePathEditorUITypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.RestoreDirectory = true;
            

            CustomPropertyDescriptor descriptor = (CustomPropertyDescriptor)context.PropertyDescriptor;
            // If several FileDialogOptions attributes are present, the filter of the last one
            // wins.
            foreach (Attribute attribValue in descriptor.CustomProperty.UnhandledAttributs)
            {
                if (attribValue is FileDialogOptions)
                {
                    FileDialogOptions fdlgSettings = (FileDialogOptions)attribValue;
                    fileDialog.Filter = fdlgSettings.Filter;
                }
            }

            string fileName = (string)value;
            // InitialDirectory is set only for an absolute path whose folder exists; empty or
            // relative values keep the dialog's default folder.
            if (!string.IsNullOrEmpty(fileName) && Path.IsPathRooted(fileName) && Directory.Exists(Path.GetDirectoryName(fileName)))
            {
                fileDialog.InitialDirectory = Path.GetDirectoryName(fileName);
            }

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                value = fileDialog.FileName;
            }
            return value;
        }
    }
    
    public class EditableTextBoxConverter : StringConverter
    {        
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {                       
            // Returning false removes the drop-down, so the value is edited as plain text only.
            return false;
        }
    }
}
