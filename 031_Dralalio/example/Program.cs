#if EXAMPLE
// Example host of the program instances (031 Dralalio.Instances). It does the embedding program's part:
// it builds the system context, creates UDInstance (invoice processing) and UCInstance (capture) with it,
// gives them the UI parts they take (thumbnail tree UADocManager, data UI, viewer) in one window and
// signs in with LoginAsExtUser as an outside (Windows) user with the MD5 of the password. With the
// shipped data the sign-in ends at the code's own refusal (CheckFactoryID, then the licence) and the
// parts stay unregistered. In place of a user it saves a picture of the window and closes it.
//   xvfb-run -a mono Dralalio.Instances.Example.exe [output folder] [producer id] [user] [password]
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Dralalio;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Context;
using Dralalio.UniCapture.UCDataUICtrl;
using Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl;

static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        string outDir = Path.GetFullPath(args.Length > 0 ? args[0] : "instances-example");
        string producer = args.Length > 1 ? args[1] : "0000000000000000";
        string user = args.Length > 2 ? args[2] : Environment.UserName;
        string password = args.Length > 3 ? args[3] : "unides";
        Directory.CreateDirectory(outDir);
        // A message box nobody answers would keep the program waiting: give up after two minutes.
        new Thread(() => { Thread.Sleep(120000); Console.WriteLine("timeout"); Environment.Exit(2); }) { IsBackground = true }.Start();

        var sc = new CSystemContext();
        var ud = new UDInstance(sc, null);
        var uc = new UCInstance(sc, null);

        var form = new Form { Text = "Dralalio.Instances example", Size = new Size(1200, 800) };
        var tabs = new TabControl { Dock = DockStyle.Fill };
        form.Controls.Add(tabs);
        ud.UADocManager = new UADocManagerCtrl.UADocManager();
        ud.UADataUI = new UDDataUI();
        ud.UAAnnDocViewer = new UAAnnDocViewer();
        tabs.TabPages.Add(Page("UDInstance", ud.UADocManager, ud.UAAnnDocViewer, ud.UADataUI));
        uc.UADocManager = new UADocManagerCtrl.UADocManager();
        uc.UADataUI = new UCDataUI();
        uc.UAAnnDocViewer = new UAAnnDocViewer();
        tabs.TabPages.Add(Page("UCInstance", uc.UADocManager, uc.UAAnnDocViewer, uc.UADataUI));

        string md5 = common_cs.MD5Std.ComputeMD5(password);
        CUserContext.Result udRes = ud.LoginAsExtUser(producer, user, md5);
        Console.WriteLine("UDInstance.LoginAsExtUser(" + user + "): " + udRes + ", registered: " + ud.SuccessfullRegistered);
        CUserContext.Result ucRes = uc.LoginAsExtUser(producer, user, md5);
        Console.WriteLine("UCInstance.LoginAsExtUser(" + user + "): " + ucRes + ", registered: " + uc.SuccessfullRegistered);

        string png = Path.Combine(outDir, "instances.png");
        form.Shown += (s, e) =>
        {
            var timer = new System.Windows.Forms.Timer { Interval = 1000 };
            timer.Tick += (s2, e2) =>
            {
                timer.Stop();
                using (var bmp = new Bitmap(form.Width, form.Height))
                {
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                    bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                }
                form.Close();
            };
            timer.Start();
        };
        Application.Run(form);
        Console.WriteLine("window picture: " + png);
        // no Dispose: UDInstance's ends with GC.WaitForFullGCComplete, which Mono does not implement
        return 0;
    }

    // thumbnail tree left, viewer in the middle, data UI right
    static TabPage Page(string title, Control tree, Control viewer, Control data)
    {
        var page = new TabPage(title);
        viewer.Dock = DockStyle.Fill;
        tree.Dock = DockStyle.Left;
        tree.Width = 280;
        data.Dock = DockStyle.Right;
        data.Width = 420;
        page.Controls.Add(viewer);
        page.Controls.Add(tree);
        page.Controls.Add(data);
        return page;
    }
}
#endif
