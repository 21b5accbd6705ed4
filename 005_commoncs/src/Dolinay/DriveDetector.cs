/*
 * Declares the handler signature for drive detector events, which receive the sender and a
 * DriveDetectorEventArgs.
 */
using System.Windows.Forms;

namespace Dolinay
{
	public delegate void DriveDetectorEventHandler(object sender, DriveDetectorEventArgs e);
}
