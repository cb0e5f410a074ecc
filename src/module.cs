/*
 * Wraps one SQL Server connection for the forms. It runs raw statements, loads DataSets, binds
 * combo and list boxes, and looks up single employee, client and service rows. It also filters
 * KeyPress characters and parses page-list strings into zero-based page indexes. Every query
 * method shares con: InsDelUp opens and closes it itself, and the adapter methods leave that to
 * SqlDataAdapter.Fill, which opens a closed connection and closes it again.
 */
using System;
using System.Data;

using System.Data.SqlClient;
using System.Windows.Forms;
namespace pdfallinone
{
    class module
    {
        SqlConnection con = new SqlConnection("Server=.\\SQLEXPRESS; Database = SaloonTalvinia;Integrated Security =True");

 


        /// <summary>
        /// Runs the string exactly as given, with no parameters. The finally block closes the
        /// connection even when the command throws, so the next Open does not fail on an already
        /// open connection.
        /// </summary>
        public void InsDelUp(String Str)
        {
            SqlCommand cmd = new SqlCommand(Str, con);
            con.Open();
            try { cmd.ExecuteNonQuery(); }
            finally { con.Close(); }
        }
        /// <summary>
        /// Every result set of the batch becomes a table in the returned DataSet.
        /// </summary>
        public  DataSet FillDs(String Str)
        {
            DataSet ds = new DataSet();
            SqlDataAdapter da = new SqlDataAdapter(Str, con);
            da.Fill(ds);
            return ds;
        }



      

        /// <summary>
        /// fldId and fldName must name columns of the query's first result table, or assigning the
        /// member names throws once DataSource is set.
        /// </summary>
        public void fillCombo(ComboBox cmb, string qry, string fldName, string fldId)
        {
            DataSet ds = new DataSet();
            SqlDataAdapter adp = new SqlDataAdapter(qry, con);
            adp.Fill(ds);
            cmb.DataSource = ds.Tables[0]; cmb.ValueMember = fldId;
            cmb.DisplayMember = fldName;
            con.Close();
        }

        /// <summary>
        /// Same binding as fillCombo, applied to a ListBox.
        /// </summary>
        public void filllistbox(ListBox lst, string qry, string fldName, string fldId)
        {
            DataSet ds = new DataSet();
            SqlDataAdapter adp = new SqlDataAdapter(qry, con);
            adp.Fill(ds);
            lst.DataSource = ds.Tables[0]; lst.ValueMember = fldId;
            lst.DisplayMember = fldName;
            con.Close();
        }
        /// <summary>
        /// KeyPress filter for numeric input. It returns true, after showing a message, when the
        /// key should be rejected, and false when it may pass. Codes 0–26 always pass; these
        /// include Backspace (8) and Ctrl+C (3) and Ctrl+V (22), so editing and clipboard shortcuts
        /// keep working.
        /// </summary>
        public Boolean intVali(KeyPressEventArgs e)
        {
            String str = "0123456789.";
            if (e.KeyChar <= 26) { return false; }
            char[] getChar = str.ToCharArray();
            for (int i = 0; i < getChar.Length; i++)
                if (e.KeyChar == getChar[i]) { return false; }
            MessageBox.Show("Illegal character...");
            return true;
        }
        /// <summary>
        /// Same scheme as intVali, allowing ASCII letters, digits, hyphen, slash, comma and space.
        /// </summary>
        public Boolean general(KeyPressEventArgs e)
        {
            String str = "0123456789-abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ/,  ";
            if (e.KeyChar <= 26) { return false; }
            char[] getChar = str.ToCharArray();
            for (int i = 0; i < getChar.Length; i++)
                if (e.KeyChar == getChar[i]) { return false; }
            MessageBox.Show("Illegal character...");
            return true;
        }

        /// <summary>
        /// Same scheme as intVali, allowing only digits and the hyphen.
        /// </summary>
        public Boolean phoneVali(KeyPressEventArgs e)
        {
            String str = "0123456789-";
            if (e.KeyChar <= 26) { return false; }
            char[] getChar = str.ToCharArray();
            for (int i = 0; i < getChar.Length; i++)
                if (e.KeyChar == getChar[i]) { return false; }
            MessageBox.Show("Illegal character...");
            return true;
        }
        /// <summary>
        /// Pads on the left to a width of at least 10, so "42" becomes eight spaces followed by
        /// "42". Longer strings come back unchanged.
        /// </summary>
        public string formetround(string str)
        {
            return string.Format("{0,10}", str);
        }


        /// <summary>
        /// Same scheme as intVali, allowing only ASCII letters.
        /// </summary>
        public Boolean CharrVali(KeyPressEventArgs e)
        {
            String str = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
            if (e.KeyChar <= 26) { return false; }
            char[] getChar = str.ToCharArray();
            for (int i = 0; i < getChar.Length; i++)
                if (e.KeyChar == getChar[i]) { return false; }
            MessageBox.Show("Illegal character...");
            return true;
        }

 /// <summary>
 /// Fills both labels from the newest of today's tickets with this ticket number. The first OR
 /// branch joins through tbl_client.ID. The second requires ClientId to be '0' and matches it
 /// against client_id. Sorting by ticket Id descending makes row 0 the latest ticket, and when
 /// nothing matches both labels keep their old text.
 /// </summary>
 public void getclientinfo(Label nameLabel,Label mobileLabel,string tktid){
          
string str =  "select tbl_client.*,tbl_Ticket.ID idt,tbl_Ticket.TicketId,tbl_Ticket.ClientId" +
        "   from tbl_client , tbl_Ticket" +
          "  where (tbl_client.ID=tbl_Ticket.ClientId And tbl_Ticket.TicketId=@tktid " +
	       "  and tbl_Ticket.DateofIssue=@today ) or" +
           "  (tbl_client.client_id=tbl_Ticket.ClientId And tbl_Ticket.TicketId=@tktid" +
	             "  And tbl_Ticket.DateofIssue=@today  and tbl_Ticket.ClientId='0') order by tbl_Ticket.Id desc";
             DataSet ds = new DataSet();
             SqlDataAdapter adp = new SqlDataAdapter(str, con);
             adp.SelectCommand.Parameters.AddWithValue("@tktid", tktid ?? "");
             // Today's date is sent as a short date string in the current culture, so matching
             // relies on DateofIssue comparing equal to that text.
             adp.SelectCommand.Parameters.AddWithValue("@today", DateTime.Now.ToShortDateString());
             adp.Fill(ds);
            if (ds.Tables[0].Rows.Count > 0)
            {
                nameLabel.Text = ds.Tables[0].Rows[0]["F_name"].ToString() + ds.Tables[0].Rows[0]["L_name"].ToString();
                mobileLabel.Text = ds.Tables[0].Rows[0]["Mobile"].ToString();
            }
}
/// <summary>
/// Returns "Firstname Lastname" from the first tbl_employee row whose EmpId equals id, or an empty
/// string when none match. A null id is sent as an empty string.
/// </summary>
public string getemployeeinfo(string id)
        {
            string str = "select * from tbl_employee where EmpId=@id";
            string n = "";
            DataSet ds = new DataSet();
            SqlDataAdapter adp = new SqlDataAdapter(str, con);
            adp.SelectCommand.Parameters.AddWithValue("@id", id ?? "");
            adp.Fill(ds);
            if (ds.Tables[0].Rows.Count > 0)
            {
                n = ds.Tables[0].Rows[0]["Firstname"].ToString() + " " + ds.Tables[0].Rows[0]["Lastname"].ToString();
            }
            return n;
        }

        /// <summary>
        /// Same lookup as getemployeeinfo, against tbl_client by client_id, joining F_name and
        /// L_name with a space.
        /// </summary>
        public string getclientinfo(string id)
        {
            string str = "select * from tbl_client where client_id=@id";
            string n = "";
            DataSet ds = new DataSet();
            SqlDataAdapter adp = new SqlDataAdapter(str, con);
            adp.SelectCommand.Parameters.AddWithValue("@id", id ?? "");
            adp.Fill(ds);
            if (ds.Tables[0].Rows.Count > 0)
            {
                n = ds.Tables[0].Rows[0]["F_name"].ToString() + " " + ds.Tables[0].Rows[0]["L_name"].ToString();
            }
            return n;
        }
        /// <summary>
        /// Finds a service by its Lenghtoftime value and returns that row's Serviceid, or an empty
        /// string when none match.
        /// </summary>
        public string getserviceinfo(string id)
        {
            string str = "select * from tbl_Service where Lenghtoftime=@id";
            string n = "";
            DataSet ds = new DataSet();
            SqlDataAdapter adp = new SqlDataAdapter(str, con);
            adp.SelectCommand.Parameters.AddWithValue("@id", id ?? "");
            adp.Fill(ds);
            if (ds.Tables[0].Rows.Count > 0)
            {
                n = ds.Tables[0].Rows[0]["Serviceid"].ToString();
            }
            return n;
        }
        /// <summary>
        /// Parses the date in the current culture and rebuilds it as day/month/year without zero
        /// padding. For example, day 5 of month 3 gives "5/3/" followed by the year. Any string
        /// that fails to parse comes back unchanged.
        /// </summary>
        public string formatchange(string d)
        {
            try
            {
                DateTime date = Convert.ToDateTime(d);
                return date.Day + "/" + date.Month + "/" + date.Year;
            }
            catch (Exception)
            {
                return d;
            }
        }






        /// <summary>
        /// Read only when the page string is blank; every index from 0 to MaxPage-1 is then
        /// returned, so a value of 0 yields an empty array.
        /// </summary>
        public int MaxPage;

        /// <summary>
        /// Turns a page list such as "1,3-5;8" into the zero-based indexes [0,2,3,4,7]. It keeps
        /// the order typed and any duplicates.
        /// </summary>
        public int[] Pages(string pages)
        {
            System.Collections.ArrayList rs = new System.Collections.ArrayList();

            if (pages == null || pages.Trim().Length == 0)
            {
                for (int i = 0; i < MaxPage; i++)
                {
                    rs.Add(i);
                }
            }
            else
            {
                // 逗号,空格,分号
                string[] strs = pages.Split(new char[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string cp in strs)
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch(cp, @"\d+-\d+"))//range
                    {
                        int start = int.Parse(cp.Split(new char[] { '-' })[0]);
                        int end = int.Parse(cp.Split(new char[] { '-' })[1]);
                        // A reversed range such as "7-3" is reported and skipped, and parsing goes
                        // on with the next token.
                        if (start > end) { MessageBox.Show("please fill valid range eg: 1,3-7,8 "); continue; }
                        while (start <= end)
                        {
                            rs.Add(start - 1);
                            start++;
                        }
                    }
                    else // signal number
                    {
                        try { rs.Add(int.Parse(cp) - 1); }
                        catch (Exception)
                        {
                            // A token that is not a number is reported and dropped, so the result
                            // holds only the pages that parsed.
                            MessageBox.Show("please fill valid range eg: 1,3-7,8 ");
                        }
                    }
                }
            }

            return rs.ToArray(typeof(int)) as int[];
        }

        /// <summary>
        /// Parses the same way as Pages(string), for an in-place label edit. A bad token also sets
        /// e.CancelEdit so the edit is rejected, yet the indexes of the tokens that did parse are
        /// still returned.
        /// </summary>
        public int[] Pages(string pages, LabelEditEventArgs e)
        {
            pages = pages.Trim();
            System.Collections.ArrayList rs = new System.Collections.ArrayList();

            if (pages == null || pages.Length == 0)
            {
                for (int i = 0; i < MaxPage; i++)
                {
                    rs.Add(i);
                }
            }
            else
            {
                // 逗号,空格,分号
                string[] strs = pages.Split(new char[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries);


                foreach (string cp in strs)
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch(cp, @"\d+-\d+"))//range
                    {

                        try
                        {
                            int start = int.Parse(cp.Split(new char[] { '-' })[0]);
                            int end = int.Parse(cp.Split(new char[] { '-' })[1]);
                            // The throw sends a reversed range into the same catch as a number
                            // that fails to parse.
                            if (start > end) throw new FormatException();
                            while (start <= end)
                            {
                                rs.Add(start - 1);
                                start++;
                            }
                        }
                        catch
                        {
                            MessageBox.Show("please fill valid symbols eg: 1,3-7,11 ");
                            e.CancelEdit = true;
                        }
                    }
                    else // signal number
                    {
                        try { rs.Add(int.Parse(cp) - 1); }
                        catch (Exception)
                        {
                            MessageBox.Show("Error Found:Try Again, Please Fill Valid Range Eg: 1,3-7,11 ");
                            e.CancelEdit = true;
                        }
                    }


                }
            }

            return rs.ToArray(typeof(int)) as int[];
        }

    }
}
