using System;

namespace Dolinay
{
    /// <summary>Arguments of the drive detector events (DriveDetectorEventHandler).</summary>
    public class DriveDetectorEventArgs : EventArgs
    {
    }
}
