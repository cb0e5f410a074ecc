/*
 * Lists PDF files in a window, each row holding an editable page range, and merges the chosen
 * pages of every row, in list order, into one new PDF. Adding a file counts its pages and stores
 * the count in the row's Tag, later edits are checked against that count through the shared
 * module's Pages parser, and Merge asks for an output name before copying pages. In the demo
 * edition Merge only shows a message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace pdfallinone
{
    class Form1 : Form
    {
        /// <summary>
        /// False for the demo edition, where Merge writes nothing.
        /// </summary>
        bool edition;
        /// <summary>
        /// One module serves every parse, so MaxPage must be set to the current file's page count
        /// before each Pages call.
        /// </summary>
        module md = new module();
        internal ListView listView = new ListView();
        internal Button buttonMerge = new Button();

        public Form1(bool edition)
        {
            this.edition = edition;
            Button buttonAdd = new Button();

            Text = edition ? "pdfallinone" : "pdfallinone - Demo";
            listView.View = View.Details;
            // Label editing changes the item text, which is the Pages column, so the range is
            // typed there.
            listView.LabelEdit = true;
            listView.Columns.Add("Pages", 100);
            listView.Columns.Add("File", 370);
            buttonAdd.Text = "Add";
            buttonMerge.Text = "Merge";

            listView.SetBounds(12, 12, 476, 300);
            buttonAdd.SetBounds(332, 322, 75, 23);
            buttonMerge.SetBounds(413, 322, 75, 23);

            listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            buttonAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonMerge.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            buttonAdd.Click += buttonAdd_Click;
            buttonMerge.Click += buttonMerge_Click;
            listView.AfterLabelEdit += listView_AfterLabelEdit;

            ClientSize = new Size(500, 357);
            Controls.AddRange(new Control[] { listView, buttonAdd, buttonMerge });
        }

        void buttonAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "PDF files|*.pdf";
            dialog.Multiselect = true;
            if (dialog.ShowDialog() == DialogResult.OK) AddFiles(dialog.FileNames);
        }

        internal void AddFiles(string[] files)
        {
            foreach (string file in files)
            {
                // The file is opened only to count its pages; an exception on one file ends the
                // loop and leaves earlier files listed.
                int count = PdfReader.Open(file, PdfDocumentOpenMode.Import).PageCount;
                ListViewItem item = new ListViewItem("1-" + count);
                item.SubItems.Add(file);
                // Keeping the count here lets a later edit be checked without reopening the file.
                item.Tag = count;
                listView.Items.Add(item);
            }
        }

        internal void listView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Label == null) return;
            md.MaxPage = (int)listView.Items[e.Item].Tag;
            int[] pages = md.Pages(e.Label, e);
            // Pages gives zero-based indexes, so on a 2-page file "1-3" yields 0, 1, 2 and index 2
            // fails this check; an edit already cancelled is not checked again.
            if (!e.CancelEdit && Array.Exists(pages, i => i < 0 || i >= md.MaxPage))
            {
                MessageBox.Show("This file has " + md.MaxPage + " pages.");
                e.CancelEdit = true;
            }
        }

        void buttonMerge_Click(object sender, EventArgs e)
        {
            if (!edition)
            {
                MessageBox.Show("Merging needs the full edition.");
                return;
            }
            string name = "";
            if (InputDialog.InputBox("Merge", "Name of the merged PDF file:", ref name) != DialogResult.OK || name == "") return;

            PdfDocument output = new PdfDocument();
            foreach (ListViewItem item in listView.Items)
            {
                // PDFsharp only lets pages be copied from a document opened in Import mode; each
                // row's pages are added in the order its range text lists them.
                PdfDocument input = PdfReader.Open(item.SubItems[1].Text, PdfDocumentOpenMode.Import);
                md.MaxPage = input.PageCount;
                foreach (int i in md.Pages(item.Text)) output.AddPage(input.Pages[i]);
            }
            // A relative name is saved under the working folder.
            output.Save(name);
        }
    }
}
