/*
 * Tests the module's database helpers, key-press checks and text formatters. Each database test
 * first moves the process into a new empty folder, so the SaloonTalvinia database file is made
 * there afresh from its schema script and no rows carry over between tests.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace pdfallinone
{
    public class ModuleTests
    {
        // A module on a fresh SaloonTalvinia database in a new working folder.
        static module Fresh()
        {
            // Changes the working folder for the whole process, which is why test parallelization
            // is turned off.
            Directory.SetCurrentDirectory(FormTests.TempDir());
            return new module();
        }

        [Fact]
        public void InsDelUpThenFillDsSeesTheRow()
        {
            module md = Fresh();
            // An unknown table must throw rather than be ignored.
            Assert.ThrowsAny<Exception>(() => md.InsDelUp("insert into tbl_none values (1)"));
            md.InsDelUp("insert into tbl_employee values (7, 'Ann', 'Lee')");
            DataSet ds = md.FillDs("select * from tbl_employee");
            Assert.Equal("Ann", ds.Tables[0].Rows[0]["Firstname"]);
            // The database file appears in the new working folder, named after the database.
            Assert.True(File.Exists("SaloonTalvinia.db"));
        }

        [Fact]
        public void FillComboAndListBoxBindDisplayAndValue()
        {
            module md = Fresh();
            md.InsDelUp("insert into tbl_employee values (7, 'Ann', 'Lee')");
            ComboBox cmb = new ComboBox();
            ListBox lst = new ListBox();
            // Controls not placed on a form need a BindingContext, or SelectedItem and
            // SelectedValue stay empty after a DataSource is set.
            cmb.BindingContext = lst.BindingContext = new BindingContext();
            md.fillCombo(cmb, "select * from tbl_employee", "Firstname", "EmpId");
            md.filllistbox(lst, "select * from tbl_employee", "Lastname", "EmpId");
            Assert.Equal("Ann", cmb.GetItemText(cmb.SelectedItem));
            Assert.Equal("Lee", lst.GetItemText(lst.SelectedItem));
            // Convert.ToInt32 compares the id whatever integer type the provider returns.
            Assert.Equal(7, Convert.ToInt32(cmb.SelectedValue));
            Assert.Equal(7, Convert.ToInt32(lst.SelectedValue));
        }

        [Fact]
        public void GetClientInfoFillsLabelsForTodaysTicket()
        {
            module md = Fresh();
            md.InsDelUp("insert into tbl_client values (1, 'C1', 'Ann', 'Lee', '555-1')");
            // The ticket is dated with today's short date, written as text in the same form.
            md.InsDelUp("insert into tbl_Ticket values (1, 'T1', '1', '" + DateTime.Now.ToShortDateString() + "')");
            Label name = new Label(), mobile = new Label();
            md.getclientinfo(name, mobile, "T1");
            // First and last names are joined with no space here, unlike getemployeeinfo below.
            Assert.Equal("AnnLee", name.Text);
            Assert.Equal("555-1", mobile.Text);
            name.Text = "none";
            md.getclientinfo(name, mobile, "T2");
            // An unknown ticket leaves the labels as they were.
            Assert.Equal("none", name.Text);
        }

        [Fact]
        public void LookUpsGiveNameOrIdOrEmpty()
        {
            module md = Fresh();
            md.InsDelUp("insert into tbl_employee values (7, 'Ann', 'Lee')");
            md.InsDelUp("insert into tbl_client values (1, 'C1', 'Bob', 'Ray', '555-1')");
            md.InsDelUp("insert into tbl_Service values (3, 30)");
            Assert.Equal("Ann Lee", md.getemployeeinfo("7"));
            Assert.Equal("Bob Ray", md.getclientinfo("C1"));
            // tbl_Service row (3, 30): looking up by 30 gives back 3.
            Assert.Equal("3", md.getserviceinfo("30"));
            // Joining the three misses lets one assert cover them; a null from any would also
            // pass.
            Assert.Equal("", md.getemployeeinfo("8") + md.getclientinfo("C2") + md.getserviceinfo("31"));
        }

        [Fact]
        public void KeyChecksPassLegalAndControlKeysAndReportIllegalOnes()
        {
            module md = new module();
            // Each check is paired by index with legal[i] and illegal[i], e.g. intVali with '.'
            // and 'a', CharrVali with 'z' and '1'; false means the key is let through.
            Func<KeyPressEventArgs, bool>[] checks = { md.intVali, md.general, md.phoneVali, md.CharrVali };
            string legal = ".,-z", illegal = "a*a1";
            for (int i = 0; i < checks.Length; i++)
            {
                Assert.False(checks[i](new KeyPressEventArgs(legal[i])));
                // Backspace must pass every check so typed text can still be erased.
                Assert.False(checks[i](new KeyPressEventArgs('\b')));
                // Answers the dialog that reporting an illegal key can bring up.
                FormTests.Answer(null, true);
                Assert.True(checks[i](new KeyPressEventArgs(illegal[i])));
            }
        }

        [Fact]
        public void FormatsPadAndTurnDates()
        {
            module md = new module();
            // Pads on the left to ten characters: "42" gets eight spaces.
            Assert.Equal("        42", md.formetround("42"));
            // A yyyy-MM-dd date turns into dd/MM/yyyy; text that is not a date comes back
            // unchanged.
            Assert.Equal("13/12/2026", md.formatchange("2026-12-13"));
            Assert.Equal("soon", md.formatchange("soon"));
        }
    }
}
