/*
 * Adapts one CustomProperty to the PropertyGrid's PropertyDescriptor model. Name, category,
 * description, type and value all come from the wrapped object, and the component argument the
 * grid passes is ignored. A value set in the grid goes through CustomProperty.Value, so it raises
 * ValueChanged and reaches CSettingView. GetEditor adjusts the editor for read-only and warning
 * states.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace common_cs.AppSettings
{
    /// <summary>
    /// Dieser PropertyDescriptor bindet die CustomProperty-Objekte in das PropertyGrid ein.
    /// </summary>
    public class CustomPropertyDescriptor : PropertyDescriptor
    {
        private CustomProperty m_Property;

        public CustomProperty CustomProperty
        {
            get
            {
                return m_Property;
            }
        }

        private bool _InitialStart = true;
        private ValidateStateUITypeEditor _ValidationStateUITypeEditor = new ValidateStateUITypeEditor();

        //Constructor
        public CustomPropertyDescriptor(ref CustomProperty myProperty)
            :
            base(myProperty.Name, myProperty.UnhandledAttributs)
        {
            m_Property = myProperty;
        }

        //Constructor
        public CustomPropertyDescriptor(ref CustomProperty myProperty, Attribute[] attrs) :
            base(myProperty.Name, attrs)
        {
            m_Property = myProperty;
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override System.Type ComponentType
        {
            get { return null; }
        }

        public override object GetValue(object component)
        {
            return m_Property.Value;
        }

        public override string Description
        {
            get { return m_Property.Discription; }
        }

        public override string Category
        {
            get { return m_Property.Category; }
        }

        public override string DisplayName
        {
            get { return m_Property.Name; }
        }

        public override bool IsReadOnly
        {
            get
            {
                // The first read of IsReadOnly on each descriptor returns false whatever the
                // setting is. Later reads return CustomProperty.ReadOnly. GetEditor also reads
                // IsReadOnly, so whichever caller reads it first gets the false.
                if (this._InitialStart == true)
                {
                    this._InitialStart = false;
                    return false;
                }
                else
                    return m_Property.ReadOnly;
            }
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            // The == here compares object references. Two boxed values such as 5 and 5 that are
            // separate instances count as different, so the property is reported as needing
            // serialization.
            return m_Property.Value == m_Property.DefaultValue ? false : true;
        }

        public override void SetValue(object component, object value)
        {
            m_Property.Value = value;
        }

        public override System.Type PropertyType
        {
            get { return m_Property.Type; }
        }

        public override object GetEditor(System.Type editorBaseType)
        {
            UITypeEditor editor = (UITypeEditor)base.GetEditor(editorBaseType);
            if (this.IsReadOnly && editor != null)
            {
                // Any specialized editor, such as a dialog or drop-down editor, is replaced by a
                // plain UITypeEditor, which offers no editing UI.
                if (editor.GetType() != typeof(UITypeEditor))
                    return new UITypeEditor();
            }

            // This check runs after the read-only substitution, so the validation editor can still
            // replace the plain editor.
            if (this.m_Property.ShowWarningIcon && !(editor is ValidateStateUITypeEditor))
                editor = this._ValidationStateUITypeEditor;

            return editor;
        }
    }

}
