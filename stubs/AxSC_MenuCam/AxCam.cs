// Stand-in for AxSC_MenuCam.AxCam, the ActiveX wrapper of the Sceye document camera.
// There is no camera (and no ActiveX host) on this machine: this is a plain WinForms control
// that keeps the settings it is given, never connects, never raises its events, and
// GetFrameSync writes no file and returns -1.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxSC_MenuCam
{
    public class __Cam_KeyDownEvent
    {
        public int keyCode;
        public __Cam_KeyDownEvent(int keyCode) { this.keyCode = keyCode; }
    }

    public class __Cam_ConnectionStatusChangedEvent
    {
        public int newStatus;
        public __Cam_ConnectionStatusChangedEvent(int newStatus) { this.newStatus = newStatus; }
    }

    public class __Cam_SettingsSelectedEvent
    {
        public int iSelectedBitArray;
        public __Cam_SettingsSelectedEvent(int iSelectedBitArray) { this.iSelectedBitArray = iSelectedBitArray; }
    }

    public delegate void __Cam_KeyDownEventHandler(object sender, __Cam_KeyDownEvent e);
    public delegate void __Cam_ConnectionStatusChangedEventHandler(object sender, __Cam_ConnectionStatusChangedEvent e);
    public delegate void __Cam_SettingsSelectedEventHandler(object sender, __Cam_SettingsSelectedEvent e);

    public class AxCam : Control, ISupportInitialize
    {
        public event __Cam_KeyDownEventHandler KeyDownEvent;
        public event __Cam_ConnectionStatusChangedEventHandler ConnectionStatusChanged;
        public event __Cam_SettingsSelectedEventHandler SettingsSelected;

        /// <summary>Persisted ActiveX state from the designer resources; kept only.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        public string AppName { get; private set; }
        public int SaveAddParam { get; private set; }
        public int SaveDPI { get; private set; }
        public int Contrast { get; private set; }
        public int Brightness { get; private set; }
        public int ColorMode { get; private set; }
        public int AutoDetection { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }

        public void SetAppName(string name) { AppName = name; }

        /// <summary>No camera: nothing to connect to; returns -1.</summary>
        public int InitCameraExt(string licName, string licNumber) { return -1; }

        public void ExitControl() { }
        public void ShowMenu(bool show) { }
        public void StartLive() { }
        public void StopLive() { }
        public void SetSaveAddParam(int value) { SaveAddParam = value; }
        public void SetSaveDPI(int dpi) { SaveDPI = dpi; }
        public void SetContrast(int value) { Contrast = value; }
        public void SetBrightness(int value) { Brightness = value; }
        public void SetColorMode(int mode) { ColorMode = mode; }
        public void SetAutoDetection(int on) { AutoDetection = on; }
        public void LaserSwitch(int on) { }
        public void LEDSwitch(int on) { }

        /// <summary>No camera: no frame is taken and no file is written; returns -1.</summary>
        public int GetFrameSync(string fileName) { return -1; }
    }
}
