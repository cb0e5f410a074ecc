/*
 * Drives the main window, the input box and the page parser, answering their modal dialogs from a
 * WinForms timer. Parallel runs are turned off so one test's timer cannot answer another test's
 * dialog and so the shared working folder stays put.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pdfallinone
{
    public class FormTests
    {
        // Answers the next modal form (InputBox or MessageBox): types text into its box, if it has one, then OK or Cancel.
        internal static Timer Answer(string text, bool ok)
        {
            // A WinForms timer ticks on the UI thread, so it still fires while a modal dialog runs
            // its own message loop.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                // Copied to an array because clicking a button closes the form and changes
                // OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form.Modal)
                    {
                        // Stopped first so one timer answers one dialog only.
                        timer.Stop();
                        foreach (TextBox box in form.Controls.OfType<TextBox>()) box.Text = text;
                        (ok ? form.AcceptButton : form.CancelButton).PerformClick();
                    }
            };
            timer.Start();
            // Returned so a caller that may see no dialog can stop it before it answers a later
            // one.
            return timer;
        }

        internal static string TempDir()
        {
            // Each call makes a new folder under a GUID name, so tests never share files.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        // A PDF whose pages are told apart by their widths.
        static string MakePdf(string file, params int[] widths)
        {
            PdfDocument doc = new PdfDocument();
            // Widths of 101 to 103 and 201 to 202 let the merged pages be traced back to their
            // file and position.
            foreach (int width in widths) doc.AddPage().Width = PdfSharp.Drawing.XUnit.FromPoint(width);
            doc.Save(file);
            return file;
        }

        [Fact]
        public void MainWindowMergesChosenPagesInListOrder()
        {
            string dir = TempDir();
            Form1 form = new Form1(true);
            form.Show();
            form.AddFiles(new string[] { MakePdf(dir + "/a.pdf", 101, 102, 103), MakePdf(dir + "/b.pdf", 201, 202) });
            Assert.Equal("1-2", form.listView.Items[1].Text);

            // A valid range shows no dialog, so this guard is stopped afterwards; left running it
            // would answer the merge's input box with no text.
            Timer guard = Answer(null, true);
            LabelEditEventArgs edit = new LabelEditEventArgs(0, "3, 1");
            form.listView_AfterLabelEdit(form.listView, edit);
            guard.Stop();
            Assert.False(edit.CancelEdit);
            // Calling the handler directly does not change the item, so the accepted label is
            // copied in as the ListView would do.
            form.listView.Items[0].Text = edit.Label;

            Answer(dir + "/out.pdf", true);
            form.buttonMerge.PerformClick();
            PdfDocument merged = PdfReader.Open(dir + "/out.pdf", PdfDocumentOpenMode.Import);
            // a.pdf gives its pages 3 then 1 (103, 101) and b.pdf keeps its default range 1-2
            // (201, 202).
            Assert.Equal(new double[] { 103, 101, 201, 202 }, merged.Pages.Cast<PdfPage>().Select(p => p.Width.Point));
            form.Close();
        }

        [Fact]
        public void MainWindowRefusesBadRangesAndDemoMerge()
        {
            string dir = TempDir();
            // Demo edition, so Merge must not write a file.
            Form1 form = new Form1(false);
            form.Show();
            form.AddFiles(new string[] { MakePdf(dir + "/a.pdf", 100, 100) });
            // "1-3" passes the end of a 2-page file and "x" is not a range; both must be
            // cancelled.
            foreach (string label in new string[] { "1-3", "x" })
            {
                LabelEditEventArgs edit = new LabelEditEventArgs(0, label);
                Answer(null, true);
                form.listView_AfterLabelEdit(form.listView, edit);
                Assert.True(edit.CancelEdit);
            }

            Answer(dir + "/out.pdf", true);
            form.buttonMerge.PerformClick();
            // The demo refusal returns before asking for a name, so the typed path is never used.
            Assert.False(File.Exists(dir + "/out.pdf"));
            form.Close();
        }

        [Fact]
        public void InputBoxGivesTypedValueOrCancel()
        {
            string value = "old";
            Answer("merged.pdf", true);
            Assert.Equal(DialogResult.OK, InputDialog.InputBox("t", "p", ref value));
            Assert.Equal("merged.pdf", value);
            Answer("x", false);
            // The value only changes on OK, so it is not checked after Cancel.
            Assert.Equal(DialogResult.Cancel, InputDialog.InputBox("t", "p", ref value));
        }

        [Fact]
        public void PagesGivesZeroBasedIndexesOrEveryPage()
        {
            module md = new module();
            md.MaxPage = 3;
            // Pages does not clamp to MaxPage: "3-7" gives 2 to 6 and "8" gives 7, leaving range
            // checks to the caller.
            Assert.Equal(new int[] { 0, 2, 3, 4, 5, 6, 7 }, md.Pages("1,3-7,8"));
            // Blank text gives every page, 0 to MaxPage - 1.
            Assert.Equal(new int[] { 0, 1, 2 }, md.Pages(" "));
        }
    }
}
