// Stand-in for the TWAIN scanner members of GdPicture.GdPictureImaging. This machine has no
// TWAIN source manager or scanner: no source can be selected or opened, acquisition returns
// image id 0, the state stays TWAIN_PRESESSION and the last result is TWRC_FAILURE/TWCC_NODS.
// Settings are kept only.
using System;

namespace GdPicture
{
    public partial class GdPictureImaging
    {
        readonly System.Collections.Generic.Dictionary<TwainCapabilities, object> _twainCaps = new System.Collections.Generic.Dictionary<TwainCapabilities, object>();

        TwainResultCode _twainResult = TwainResultCode.TWRC_SUCCESS;
        TwainConditionCode _twainCondition = TwainConditionCode.TWCC_SUCCESS;

        bool NoTwain()
        {
            _twainResult = TwainResultCode.TWRC_FAILURE;
            _twainCondition = TwainConditionCode.TWCC_NODS;
            return false;
        }

        public TwainStatus TwainGetState() => TwainStatus.TWAIN_PRESESSION;
        public TwainResultCode TwainGetLastResultCode() => _twainResult;
        public TwainConditionCode TwainGetLastConditionCode() => _twainCondition;

        public bool TwainSelectSource(IntPtr hwnd) => NoTwain();
        public bool TwainOpenDefaultSource(IntPtr hwnd) => NoTwain();
        public bool TwainOpenSource(IntPtr hwnd, string sourceName) => NoTwain();
        public string TwainGetDefaultSourceName(IntPtr hwnd) { NoTwain(); return ""; }
        public int TwainGetSourceCount(IntPtr hwnd) { NoTwain(); return 0; }
        public bool TwainCloseSource() => NoTwain();
        public bool TwainCloseSourceManager(IntPtr hwnd) => NoTwain();

        /// <summary>No scanner: returns 0 (no image).</summary>
        public int TwainAcquireToGdPictureImage(IntPtr hwnd) { NoTwain(); _stat = GdPictureStatus.GenericError; return 0; }

        public bool TwainSetHideUI(bool hide) => NoTwain();
        public void TwainSetErrorMessage(bool show) { }
        public bool TwainSetAutoFeed(bool value) => NoTwain();
        public bool TwainSetAutoScan(bool value) => NoTwain();
        public void TwainSetAutoSourceClose(bool value) { }
        public bool TwainSetAutomaticDiscardBlankPages(bool value) => NoTwain();
        public bool TwainEnableDuplex(bool value) => NoTwain();
        public bool TwainSetPixelType(TwainPixelType pixelType) => NoTwain();
        public bool TwainSetResolution(float resolution) => NoTwain();
        public bool TwainSetBitDepth(int bitDepth) => NoTwain();

        public bool TwainSetCapCurrentNumeric(TwainCapabilities cap, TwainItemTypes itemType, double value) => NoTwain();
        public bool TwainSetCapCurrentString(TwainCapabilities cap, TwainItemTypes itemType, string value) => NoTwain();
        public bool TwainGetCapCurrentNumeric(TwainCapabilities cap, ref double value) => NoTwain();
        public bool TwainGetCapCurrentString(TwainCapabilities cap, ref string value) => NoTwain();
        public TwainItemTypes TwainGetCapItemType(TwainCapabilities cap) { NoTwain(); return TwainItemTypes.TWTY_STR255; }
    }
}
