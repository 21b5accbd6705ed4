// Own class that the first commit lacks (UAView: MainView shows it from the constructor when
// DEF_DATA\splash.png exists and closes it once the main window is built; Program closes it on a
// start error): the start logo. A borderless, centred, topmost window that shows the image.
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace common_cs
{
    public static class SplashScreen
    {
        private static Form _form;

        public static void ShowSplashScreen(FileInfo imageFile)
        {
            CloseForm();
            Image image = Image.FromFile(imageFile.FullName);
            Form form = new Form();
            form.FormBorderStyle = FormBorderStyle.None;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ShowInTaskbar = false;
            form.TopMost = true;
            form.ClientSize = image.Size;
            form.BackgroundImage = image;
            form.BackgroundImageLayout = ImageLayout.Stretch;
            form.FormClosed += (s, e) => image.Dispose();
            _form = form;
            form.Show();
            form.Update();
        }

        public static void CloseForm()
        {
            if (_form == null)
                return;
            Form form = _form;
            _form = null;
            if (!form.IsDisposed)
            {
                form.Close();
                form.Dispose();
            }
        }
    }
}
