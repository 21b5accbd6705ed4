/*
 * Relays bitmap requests to an OCR source: ExtractBitmapFromElement raises activation and then a
 * selection request for one element, and OnTextBitmapReceived forwards any reply carrying a bitmap
 * to BitmapReceived before raising deactivation.
 */
using System;
using System.Windows.Forms;
using Dralalio.Common;

namespace Dralalio.UACommonDlg.XRechnung
{
    public class IdxDocImageReceiver : IOcrTransmitter
    {
        // Konstruktor
        public IdxDocImageReceiver()
        {
        }

        public event EventHandler<ActivationStateChangedEventArgs> ActivationStateChanged;

        // Event-Bindung zur Rückgabe des Bitmaps
        public event EventHandler<OcrTextSelectedEventArgs> OcrTextSelected;
        public event EventHandler<OcrTextReceivedEventArgs> BitmapReceived;

        public void OnOcrTextReceived(object sender, OcrTextReceivedEventArgs args)
        {
        }

        public void ExtractBitmapFromElement(string elementID)
        {
            ActivationStateChanged?.Invoke(this, new ActivationStateChangedEventArgs(true));

            OcrTextSelectedEventArgs args = new OcrTextSelectedEventArgs(elementID, false, true, false, "BT-126");
            // Set before the event is raised so every subscriber sees it.
            args.AllowThreadExecution = true;

            OcrTextSelected?.Invoke(this, args);
        }

        public void OnTextBitmapReceived(object sender, OcrTextReceivedEventArgs args)
        {
            try
            {
                // Replies with null args or no bitmap are dropped without reaching subscribers.
                if (args?.Bitmap != null) { BitmapReceived?.Invoke(this, args); }
            }
            catch (Exception)
            {
            }

            // Runs even when a BitmapReceived handler throws, because the catch above swallows the
            // exception, so deactivation always follows a reply.
            ActivationStateChanged?.Invoke(this, new ActivationStateChangedEventArgs(false));
        }
    }
}
