/*
 * Starts the Windows Forms app. It makes sure the per-user data folder exists, runs the
 * trial/registration dialog and, unless that dialog returns ExitApp, opens the main form in full
 * or demo mode.
 */
using System;
using System.Windows.Forms;

using SoftwareLocker;
using System.IO;

namespace pdfallinone
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            string appStartDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string userDir = Path.Combine(appStartDir, "allone");
            // CreateDirectory does nothing if the folder already exists. Here it makes sure the
            // folder named in the registration file path exists before that path is handed to
            // TrialMaker.
            Directory.CreateDirectory(userDir);
            TrialMaker trial = new TrialMaker("TMpdfallinone", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\allone\\RegFile.reg", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TMSetp31.dbf1", "support@dalmetix.com", 30, 30, "123");
            byte[] TripleDESKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            trial.TripleDESKey = TripleDESKey;
            TrialMaker.RunTypes runtype = trial.ShowDialog();

            // check the return value and run the selected mode
            if (runtype != TrialMaker.RunTypes.ExitApp)
            {
                bool edition;
                // Demo gives false and every other non-exit run type gives true; that flag is the
                // only argument passed to Form1.
                if (runtype == TrialMaker.RunTypes.Demo) edition = false;
                else edition = true;

                Application.Run(new Form1(edition));
            }
        }
    }
}
