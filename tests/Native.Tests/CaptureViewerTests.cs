using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using common_cs;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl;
using Tests.Shared;
using UAManagement;
using Xunit;
using StackTypes = UAManagement.Capture.Stapel.StackTypes;

namespace Native.Tests
{
    // The capture viewer asks user32's GetAsyncKeyState (native/user32.c) on every mouse move:
    // with Shift held the area OCR starts, without it the area OCR ends.
    public class CaptureViewerTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libX11.so.6")] static extern int XSync(IntPtr display, bool discard);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libXtst.so.6")] static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, UIntPtr delay);

        // Presses or releases the left Shift key on the X display, as a user's hand would.
        static void Shift(bool down)
        {
            IntPtr d = XOpenDisplay(IntPtr.Zero);
            XTestFakeKeyEvent(d, XKeysymToKeycode(d, (IntPtr)0xffe1), down, UIntPtr.Zero);
            XSync(d, false);
            XCloseDisplay(d);
        }

        [Fact]
        public void MouseMoveWithShiftHeldStartsTheAreaOcrAndWithoutEndsIt()
        {
            string dir = Path.Combine(Path.GetTempPath(), "viewertest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The capture view with a standard stack open. The mouse move reads only the stack's type
            // and the system settings; no signed-in user is set, since with one SetContext also
            // starts the annotation window, which still lacks its images and table SYS_STAMPS.
            CSystemContext sc = BehindTheGate.SystemContext(true);
            var stacks = new CStackManager(sc, null, null, UniarchModul.UC);
            var stack = new CStack(new CStackData { ID = Guid.NewGuid().ToString("N"), NAME = "Eingang", MODUL = (int)UniarchModul.UC,
                LO_ID = 1, ART = (int)StackTypes.STANDARD, POS = 1, ERSTELLER = "SU", PARENT = stacks });
            stacks.Add(stack, true);
            stacks.ActiveStackUid = stack.Guid;

            string txt = Path.Combine(dir, "seite.txt");
            File.WriteAllText(txt, "Rechnung Nummer 4711\r\n");

            var form = new Form();
            var viewer = new UAAnnDocViewer { Dock = DockStyle.Fill };
            form.Controls.Add(viewer);
            viewer.SetContext(UniarchModul.UC, sc, null);
            viewer.StapelManager = stacks;
            // The page's full text, as ShowPage leaves it after fetching it from the capture store.
            typeof(UAAnnDocViewer).GetField("_fullTextFile", Any).SetValue(viewer, txt);
            form.Show();
            Application.DoEvents();
            Control view = viewer.documentControl1.Viewer;
            MethodInfo onMouseMove = typeof(Control).GetMethod("OnMouseMove", Any);
            FieldInfo ripper = typeof(UAAnnDocViewer).GetField("_TextRipper", Any);
            try
            {
                Shift(true);
                onMouseMove.Invoke(view, new object[] { new MouseEventArgs(MouseButtons.None, 0, 40, 40, 0) });
                Assert.NotNull(ripper.GetValue(viewer));

                Shift(false);
                onMouseMove.Invoke(view, new object[] { new MouseEventArgs(MouseButtons.None, 0, 50, 50, 0) });
                Assert.Null(ripper.GetValue(viewer));
            }
            finally
            {
                Shift(false);
                form.Dispose();
                Directory.Delete(dir, true);
            }
        }
    }
}
