/*
 * Designer for the SendMail activity that adjusts named controls in its XAML template. Controls
 * are found by name through MainContentPresenter's content template, so the handlers act only when
 * ShowExpanded is true. The Loaded handler sets a tooltip on the recipient editor and marks the
 * designer as loaded. The receiver-type handler relies on that flag and clears the recipient
 * expression only for changes made after loading. RegisterMetadata maps SendMail to this designer
 * and hides each property SendMail declares from the property grid.
 */
using System;
using System.Activities.Presentation;
using System.Activities.Presentation.Metadata;
using System.ComponentModel;
using Dralalio;
using Dralalio.ApproveService;
using System.Activities.Presentation.Services;
using Types;
using System.Windows.Controls;
using System.Windows;
using System.Activities;
using System.Windows.Markup;
using System.Reflection;
using UAManagement;

namespace ActivityLib
{
    // Interaction logic for EmailDesigner.xaml
    public partial class EmailDesigner : ActivityDesigner
    {
        /// <summary>
        /// Stays false until Loaded fires, so cbReceiver_SelectionChanged ignores any selection
        /// change raised before then.
        /// </summary>
        private bool _bIsLoaded = false;

        public EmailDesigner()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(EmailDesigner_Loaded);
        }

        private void EmailDesigner_Loaded(object sender, RoutedEventArgs e)
        {
            _bIsLoaded = true;
            // The named editor is looked up only in expanded view, where the template content is
            // shown.
            if (this.ShowExpanded)
            {
                var editor = ((ContentPresenter)this.MainContentPresenter).ContentTemplate.FindName("txtAn", this.MainContentPresenter) as System.Activities.Presentation.View.ExpressionTextBox;
                if (editor != null)
                {
                    // The tooltip lists the three accepted recipient forms: a user abbreviation, a
                    // user group, or one or more addresses separated by semicolons. These match
                    // the ReceiverTyp cases handled in SendMail.Execute.
                    editor.ToolTip = string.Format("Benutzer : Dralalio-Benutzerkürzel\nGruppe : Dralalio-Benutzergruppe\nKonkrete Email : Eine oder mehrere Emails getrennt durch ;");
                }

            }
        }

        /// <summary>
        /// Helps to define the metadata for your activity
        /// This metadata is stored in a hosting .dll file
        /// </summary>
        /// <param name="builder" />
        public static void RegisterMetadata(AttributeTableBuilder builder)
        {
            Type activityType = typeof(SendMail);

            // Besides the Designer attribute on the SendMail class, the attribute table also maps
            // SendMail to this designer.
            builder.AddCustomAttributes(activityType, new DesignerAttribute(typeof(EmailDesigner)));


            // To
            builder.AddCustomAttributes(activityType, activityType.GetProperty("To"), new Attribute[] { BrowsableAttribute.No });

            // From
            builder.AddCustomAttributes(activityType, activityType.GetProperty("From"), new Attribute[] { BrowsableAttribute.No });

            // Betreff
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Subject"), new Attribute[] { BrowsableAttribute.No });

            // CC
            builder.AddCustomAttributes(activityType, activityType.GetProperty("CC"), new Attribute[] { BrowsableAttribute.No });

            // Host
            builder.AddCustomAttributes(activityType, activityType.GetProperty("SmtpHost"), new Attribute[] { BrowsableAttribute.No });

            // Port
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Port"), new Attribute[] { BrowsableAttribute.No });

            //ReplyTo
            builder.AddCustomAttributes(activityType, activityType.GetProperty("ReplyTo"), new Attribute[] { BrowsableAttribute.No });

            // Body
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Body"), new Attribute[] { BrowsableAttribute.No });

            // Username
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Username"), new Attribute[] { BrowsableAttribute.No });

            // Password
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Passwd"), new Attribute[] { BrowsableAttribute.No });

            // SSL
            builder.AddCustomAttributes(activityType, activityType.GetProperty("EnableSSL"), new Attribute[] { BrowsableAttribute.No });


            // Username
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Username"), new Attribute[] { BrowsableAttribute.No });

            // Password
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Passwd"), new Attribute[] { BrowsableAttribute.No });

            // Authentifizierungsmethode
            builder.AddCustomAttributes(activityType, activityType.GetProperty("Authentifizierung"), new Attribute[] { BrowsableAttribute.No });

            // ReceiverTyp is hidden as well, so none of SendMail's declared properties appears in
            // the property grid.
            builder.AddCustomAttributes(activityType, activityType.GetProperty("ReceiverTyp"), new Attribute[] { BrowsableAttribute.No });
        }


        /// <summary>
        /// Enables the login fields for any authentication type except NONE. A missing text box is
        /// skipped on its own, but the combo box and its SelectedItem are cast without checks.
        /// SelectedItem must therefore be an AUTH_TYPE.
        /// </summary>
        private void cbAuth_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.ShowExpanded)
            {
                var cbAuth = ((ContentPresenter)this.MainContentPresenter).ContentTemplate.FindName("cbAuth", this.MainContentPresenter) as ComboBox;
                var txtUsername = ((ContentPresenter)this.MainContentPresenter).ContentTemplate.FindName("txtUsername", this.MainContentPresenter) as TextBox;
                // The password control is looked up under the name passwordBox1 and cast with as
                // to TextBox. If the element is another control type, the result is null and that
                // control is left unchanged.
                var txtPasswd = ((ContentPresenter)this.MainContentPresenter).ContentTemplate.FindName("passwordBox1", this.MainContentPresenter) as TextBox;


                // Only AUTH_TYPE.NONE disables the login fields; every other value enables them.
                if (((UAManagement.AUTH_TYPE)cbAuth.SelectedItem) == UAManagement.AUTH_TYPE.NONE)
                {
                    if (txtUsername != null)
                    {
                        txtUsername.IsEnabled = false;
                    }
                    if (txtPasswd != null)
                    {
                        txtPasswd.IsEnabled = false;
                    }
                }
                else
                {
                    if (txtUsername != null)
                    {
                        txtUsername.IsEnabled = true;
                    }
                    if (txtPasswd != null)
                    {
                        txtPasswd.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Changing the receiver type clears the recipient expression. A value written for one
        /// type, such as a user abbreviation, does not have the form of another, such as a
        /// semicolon-separated address list.
        /// </summary>
        private void cbReceiver_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_bIsLoaded)
            {
                if (this.ShowExpanded)
                {
                    var editor = ((ContentPresenter)this.MainContentPresenter).ContentTemplate.FindName("txtAn", this.MainContentPresenter) as System.Activities.Presentation.View.ExpressionTextBox;
                    // The editor result is used without a null check, so the expanded template
                    // must contain an element named txtAn of this type.
                    if (editor.Expression != null)
                    {
                        editor.Expression = null;
                    }
                }
            }
        }
    }
}
