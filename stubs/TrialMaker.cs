// Stand-in for the SoftwareLocker trial library, which can't be had here: only what Program.cs calls.
// It keeps the first run's date and the count of runs in the hide file and offers Trial while both last.
// It makes no key and has no way to register.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SoftwareLocker
{
    class TrialMaker
    {
        public enum RunTypes { Trial, Demo, ExitApp }

        public byte[] TripleDESKey;
        string hideFile, text;
        int trialDays, trialRuns;

        public TrialMaker(string softwareName, string regFilePath, string hideFilePath, string text, int trialDays, int trialRuns, string identifier)
        {
            hideFile = hideFilePath;
            this.text = text;
            this.trialDays = trialDays;
            this.trialRuns = trialRuns;
        }

        public RunTypes ShowDialog()
        {
            DateTime first = DateTime.Today;
            int runs = 0;
            if (File.Exists(hideFile))
            {
                string[] kept = File.ReadAllLines(hideFile);
                first = new DateTime(long.Parse(kept[0]));
                runs = int.Parse(kept[1]);
            }
            File.WriteAllLines(hideFile, new string[] { first.Ticks.ToString(), (runs + 1).ToString() });
            int daysLeft = trialDays - Math.Abs((DateTime.Today - first).Days);
            int runsLeft = trialRuns - runs;

            Form form = new Form();
            Label label = new Label();
            Button buttonTrial = new Button();
            Button buttonDemo = new Button();
            Button buttonExit = new Button();

            form.Text = "Trial";
            label.Text = "Days left: " + daysLeft + "    Runs left: " + runsLeft + "\n\n" + text;
            buttonTrial.Text = "Trial";
            buttonDemo.Text = "Demo";
            buttonExit.Text = "Exit";
            buttonTrial.DialogResult = DialogResult.Yes;
            buttonDemo.DialogResult = DialogResult.No;
            buttonExit.DialogResult = DialogResult.Cancel;
            buttonTrial.Enabled = daysLeft > 0 && runsLeft > 0;

            label.SetBounds(9, 20, 372, 50);
            buttonTrial.SetBounds(147, 80, 75, 23);
            buttonDemo.SetBounds(228, 80, 75, 23);
            buttonExit.SetBounds(309, 80, 75, 23);

            form.ClientSize = new Size(400, 115);
            form.Controls.AddRange(new Control[] { label, buttonTrial, buttonDemo, buttonExit });
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.CancelButton = buttonExit;

            DialogResult dialogResult = form.ShowDialog();
            if (dialogResult == DialogResult.Yes) return RunTypes.Trial;
            if (dialogResult == DialogResult.No) return RunTypes.Demo;
            return RunTypes.ExitApp;
        }
    }
}
