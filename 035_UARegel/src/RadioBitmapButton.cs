/*
 * Shows a radio button as a 24-pixel toolbar-style image button. The chosen ButtonType picks a
 * pair of images and a German tooltip text. The ButtonState picks the image within that pair, and
 * checking or unchecking the button switches that state. Set ButtonType before any custom
 * ToolTipText, because setting the type overwrites the text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using UARegel.Properties;

namespace UARegel
{
    // Steuerelement is a wrapper around a radio button to bring it to
    // toolbar-button-type UI style with less pixel waste.
    public class RadioBitmapButton: RadioButton
    { 
        #region "ButtonTypes Enum"
        // Button-control rendering type
        public enum ButtonTypes
        { 
            /// <summary>
            /// Declaration order matters: each value's number times two is the index of its first
            /// image in the list built by the constructor, so reordering these values swaps images.
            /// </summary>
            AnchorSearchArea, 
            AnchorArea, 
            SearchPattern
        }
        #endregion

        #region "ButtonStates Enum"
        // ButtonStates
        public enum ButtonStates 
        {
            /// <summary>
            /// Only the lowest bit counts when choosing the image, so Hover (2) shows the same
            /// image as Normal.
            /// </summary>
            Normal = 0,
            Selected = 1,
            Hover =2
        }
        #endregion

        #region "Variablen"
        private ButtonTypes _Type;
        private string _ToolTipText;
        private ButtonStates _ButtonState;
        #endregion

        #region "ButtonType Eigenschaft"
        public ButtonTypes ButtonType 
        {
            get { return _Type; }
            set 
            {
                // The new type is stored before ButtonState is set, so the image index uses the
                // new type.
                _Type = value;
                ButtonState = ButtonStates.Normal; 
                switch (value)
                {
                    case ButtonTypes.AnchorSearchArea:
                        _ToolTipText = "Suchgebiet definieren";
                        break;
                    case ButtonTypes.AnchorArea:
                        _ToolTipText = "Ankermuster definieren";
                        break;
                    case ButtonTypes.SearchPattern:
                        _ToolTipText = "Suchmuster definieren";
                        break;
                }
            }
        }
        #endregion

        #region "TooltipText Eigentschaft"
        public string ToolTipText 
        {
            get { return _ToolTipText; }
            set { _ToolTipText = value; }
        }
        #endregion

        #region "Konstruktor"
        public RadioBitmapButton():base()
        {
            // The images are added in pairs (normal image, then selected image) so that the index
            // formula in ButtonState finds them; the field initializer has already created the
            // list.
            _ImageList.Images.Add(Resources.FindB24);           // 0
            _ImageList.Images.Add(Resources.FindBOHG24);        // 1
            _ImageList.Images.Add(Resources.Anker24);           // 2
            _ImageList.Images.Add(Resources.AnkerOHG24);        // 3
            _ImageList.Images.Add(Resources.suchmuster24);      // 4
            _ImageList.Images.Add(Resources.suchmusterOHG24);   // 5
            _ImageList.ImageSize = new Size(24,24);

            // Default to normal state
            ButtonState = ButtonStates.Normal;
        }
        #endregion
           
        #region "RBBButton Private"
        private ImageList _ImageList = new ImageList();
        #endregion
            
        #region "ButtonState Eigenschaft"
        public ButtonStates ButtonState 
        {
            get { return _ButtonState; }
            set 
            {
                _ButtonState = value;
                // Index is type × 2 + state % 2; for example SearchPattern (2) and Selected (1)
                // give 2 × 2 + 1 = 5.
                this.Image = _ImageList.Images[((int) _Type * 2) + ((int) _ButtonState % 2)];
            }
        }
        #endregion
            
        // Checked state selects the matching image
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (Checked)
            {
                ButtonState = ButtonStates.Selected;
            }
            else
            {
                ButtonState = ButtonStates.Normal;
            }
        }

        /// <summary>
        /// Both mouse overrides only pass the event on to RadioButton.
        /// </summary>
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
        }

        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);
        }
    }
}
