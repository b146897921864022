/*
 * Builds a one-row sales summary CSV for a chosen day or calendar month from a Firebird database
 * and uploads it over FTP. The Load handler reads every setting from the app config and builds the
 * database and FTP connection objects once. The connect button opens and logs in to FTP, and the
 * form records that only in the status label's text. The generate handler refuses to run unless
 * that label reads "Connected", checks the monthly dates, runs a row query and a sum query over
 * POS_CLOSEINFO, and writes a header, one data row and an END line to a file in the destination
 * folder. It then uploads the file and closes the FTP session, so the user must connect again
 * before each further file.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using FtpLib;
using System.Configuration;


namespace InterfaceFile
{
    public partial class frmInterfaceFile : Form
    {
        public frmInterfaceFile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Location code from config; it starts the file name and is the first field of the data
        /// row.
        /// </summary>
        string strLocationCode;
        /// <summary>
        /// Folder from config where the CSV is written; each missing prefix of it is created before
        /// writing.
        /// </summary>
        string strDestinationFolder;
        /// <summary>
        /// Months to step back from the click time for dtpLimitDate; Convert.ToInt16 turns a
        /// missing setting into 0 and throws during Load on a non-numeric one.
        /// </summary>
        Int16 iMonthDuration;
        /// <summary>
        /// Created in Load but opened only inside the generate handler, whose finally block closes
        /// it again however that handler exits.
        /// </summary>
        FbConnection con;

        #region Ftp Interface File Connection

        /// <summary>
        /// Built once in Load with the configured host and credentials; the same object is opened
        /// and logged in by the connect button and closed after each successful upload.
        /// </summary>
        FtpConnection ftp;
        string strFtpLocation;
        string strFtpUserName;
        string strFtpPassword;

        #endregion
        
        /// <summary>
        /// Runs once before the form shows and starts it in daily layout. Neither radio button is
        /// checked at start, and every branch tests only RadMonthly.Checked, so generation follows
        /// the daily path until Monthly is chosen. No server is contacted here, so a bad database
        /// or FTP setting shows up only on a later click.
        /// </summary>
        private void frmInterfaceFile_Load(object sender, EventArgs e)
        {
            lblEndDate.Visible = false;
            dtpEndDate.Visible = false;
            lblStartDate.Text = "Date :";

            string strConnection;

            // A key missing from appSettings comes back as null.
            strLocationCode = System.Configuration.ConfigurationSettings.AppSettings["Location"];
            strDestinationFolder = System.Configuration.ConfigurationSettings.AppSettings["DestinationFolder"];
            iMonthDuration = Convert.ToInt16(System.Configuration.ConfigurationSettings.AppSettings["MonthDuration"]);
            
            string strDatabase;
            string strDataSource;

            strDatabase = System.Configuration.ConfigurationSettings.AppSettings["Database"];
            strDataSource = System.Configuration.ConfigurationSettings.AppSettings["DataSource"];
            // The database user, password, path and server come from config; port, dialect and
            // charset are fixed in the string.
            strConnection = @"User=" + System.Configuration.ConfigurationSettings.AppSettings["DatabaseUserName"] + @";Password=" + System.Configuration.ConfigurationSettings.AppSettings["DatabasePassword"] + @";Database=" + strDatabase + @";" + "DataSource=" + strDataSource + @";" + "Port=3050;Dialect=3;Charset=ISO8859_1;";

            // Only constructs the connection; nothing contacts the database until con.Open in the
            // generate handler.
            con = new FirebirdSql.Data.FirebirdClient.FbConnection(strConnection);

            #region Data for Ftp

            strFtpLocation = System.Configuration.ConfigurationSettings.AppSettings["FtpLocation"];
            strFtpUserName = System.Configuration.ConfigurationSettings.AppSettings["FtpUserName"];
            strFtpPassword = System.Configuration.ConfigurationSettings.AppSettings["FtpPassword"];
            // The server is opened and logged into only in btnFtpConnect_Click.
            ftp = new FtpLib.FtpConnection(strFtpLocation, strFtpUserName, strFtpPassword);

            #endregion
        }

        /// <summary>
        /// Daily mode uses only the start picker. The end picker is still read by the generate
        /// handler, but its value reaches neither the daily query nor the file name.
        /// </summary>
        private void radDaily_CheckedChanged(object sender, EventArgs e)
        {
            lblEndDate.Visible = false;
            dtpEndDate.Visible = false;
            lblStartDate.Text = "Date :";
            btnGenerateDaily.Text = "Generate Daily Interface File";
        }

        /// <summary>
        /// Shows the end picker for the monthly range; only the caption changes, and the same click
        /// handler serves both modes.
        /// </summary>
        private void RadMonthly_CheckedChanged(object sender, EventArgs e)
        {
            lblEndDate.Visible = true;
            dtpEndDate.Visible = true;
            lblStartDate.Text = "Start Date :";
            btnGenerateDaily.Text = "Generate Montly Interface File";
        }

        /// <summary>
        /// Runs the whole export synchronously on the UI thread: it checks the FTP status, formats
        /// the dates, validates a monthly range, picks the file name and header, then queries,
        /// writes and uploads inside one try block.
        /// </summary>
        private void btnGenerateDaily_Click(object sender, EventArgs e)
        {
            #region Ftp Connection
            // The label text is the only record of a live FTP session. It is set to "Connected" by
            // the connect button and reset after each upload, so each file needs a fresh connect.
            if (lblFtpStatusVal.Text != "Connected") {
                MessageBox.Show("The Interface File can not be generated. Ftp Status was not connected.");
                return;
            }
            #endregion

            DateTime today = System.DateTime.Now;
            DateTime dtpLimitDate;

            // AddMonths clamps the day to the target month's length, so the 31st stepped back to a
            // 30-day month gives the 30th.
            dtpLimitDate = today.AddMonths(-iMonthDuration);

            //check for two datetime picker is in same Year, same month
            DateTime dtpStartDateCheck = dtpStartDate.Value;
            DateTime dtpEndDateCheck;
            //main string for generation
            String strSelect;
            
            String strStartDate;
            //limit date
            String strLimitDate;

            String strEndDate;

            //Generate file name, import file's content
            String strYear;
            String FileDate;
            String FileMonth;
            String FileInterval;
            String FileInterface;

            String ImportEID;
            String ImportHeader;
            String ImportEND;
            String ImportYear;
            String ImportMonth;
            String ImportDay;

            String ddStartDateCheck;
            String dmStartDateCheck;
            String dyStartDateCheck;
            String ddEndDateCheck;
            String dmEndDateCheck;
            String dyEndDateCheck;

            //combine sql string
            String strSelectSUM;

            //stream for import file
            System.IO.FileStream ioFile;
            System.IO.StreamWriter sw;

            //database valuable
            FirebirdSql.Data.FirebirdClient.FbCommand resSelect;
            FirebirdSql.Data.FirebirdClient.FbDataReader iReader;
            FirebirdSql.Data.FirebirdClient.FbCommand resSelectSUM;
            FirebirdSql.Data.FirebirdClient.FbDataReader iReaderSUM;

            //value for net sales and void
            Double dNetSales;
            Double dVoid;

            //format for money value
            String strNetSales;
            String strVoid;

            // ToString("00") zero-pads, so month 3 and day 5 become "03" and "05", giving a
            // year-month-day literal ending "-03-05" for the SQL range.
            ddStartDateCheck = dtpStartDateCheck.Day.ToString("00");
            dmStartDateCheck = dtpStartDateCheck.Month.ToString("00");
            dyStartDateCheck = dtpStartDateCheck.Year.ToString("0000");
            
            strStartDate = dyStartDateCheck +
                    "-" +
                    dmStartDateCheck +
                    "-" +
                    ddStartDateCheck;
            

            
            // The three day, month and year variables are reused here, so strStartDate must be
            // built before they are overwritten.
            ddStartDateCheck = dtpLimitDate.Day.ToString("00");
            dmStartDateCheck = dtpLimitDate.Month.ToString("00");
            dyStartDateCheck = dtpLimitDate.Year.ToString("0000");

            strLimitDate = dyStartDateCheck +
                    "-" +
                    dmStartDateCheck +
                    "-" +
                    ddStartDateCheck;


            // Read in both modes, but only the monthly branches use it.
            dtpEndDateCheck = dtpEndDate.Value;

            ddEndDateCheck = dtpEndDateCheck.Day.ToString("00");
            dmEndDateCheck = dtpEndDateCheck.Month.ToString("00");
            dyEndDateCheck = dtpEndDateCheck.Year.ToString("0000");

            strEndDate = dyEndDateCheck +
                    "-" +
                    dmEndDateCheck +
                    "-" +
                    ddEndDateCheck;

            //sql string check
            if (RadMonthly.Checked)
            {
                //for monthly day report
                //start date and end date must in same month and same year , start date must be 1st day, end date must 30 or 31 depend on month
                if (dtpStartDateCheck.Year.ToString("00") != dtpEndDateCheck.Year.ToString("00"))
                {
                    // Each failed check shows a message and returns before the database, the
                    // folder or any file is touched.
                    MessageBox.Show("Start Date and End Date was not in same Year. Please select accordingly.");
                    return;
                }
                else if (dtpStartDateCheck.Month.ToString("00") != dtpEndDateCheck.Month.ToString("00"))
                {
                    MessageBox.Show("Start Date and End Date was not in same month. Please select accordingly.");
                    return;
                }
                else if (dtpStartDateCheck.Day.ToString("00") != "01")
                {
                    MessageBox.Show("Start Date was wrongly selected. Please select 1st day of every months.");
                    return;
                }
                else if (dtpEndDateCheck.Year % 4 == 0)
                {
                    // Here a year divisible by 4 requires February to end on the 29th; the else
                    // branch below requires the 28th.
                    if (dtpEndDateCheck.Month.ToString("00") == "02")
                    {
                        if (dtpEndDateCheck.Day.ToString("00") != "29")
                        {
                            MessageBox.Show("End Date was wrongly selected. Please select last day of every months.");
                            return;
                        }
                    }
                    else if (dtpEndDateCheck.Month.ToString("00") == "01" ||
                            dtpEndDateCheck.Month.ToString("00") == "03" ||
                            dtpEndDateCheck.Month.ToString("00") == "05" ||
                            dtpEndDateCheck.Month.ToString("00") == "07" ||
                            dtpEndDateCheck.Month.ToString("00") == "08" ||
                            dtpEndDateCheck.Month.ToString("00") == "10" ||
                            dtpEndDateCheck.Month.ToString("00") == "12")
                    {
                        // The 31-day months are listed explicitly; months 4, 6, 9 and 11 fall
                        // through to the 30-day check.
                        if (dtpEndDateCheck.Day.ToString("00") != "31")
                        {
                            MessageBox.Show("End Date was wrongly selected. Please select last day of every months.");
                            return;
                        }
                    }
                    else if (dtpEndDateCheck.Day.ToString("00") != "30")
                    {
                        MessageBox.Show("End Date was wrongly selected. Please select last day of every months.");
                        return;
                    }
                }
                else
                {
                    // Same month-length rules as the branch above, except that February must end
                    // on the 28th.
                    if (dtpEndDateCheck.Month.ToString("00") == "02")
                    {
                        if (dtpEndDateCheck.Day.ToString("00") != "28")
                        {
                            MessageBox.Show("End Date was wrongly selected. Please select last day of every months.");
                            return;
                        }
                    }
                    else if (dtpEndDateCheck.Month.ToString("00") == "01" ||
                            dtpEndDateCheck.Month.ToString("00") == "03" ||
                            dtpEndDateCheck.Month.ToString("00") == "05" ||
                            dtpEndDateCheck.Month.ToString("00") == "07" ||
                            dtpEndDateCheck.Month.ToString("00") == "08" ||
                            dtpEndDateCheck.Month.ToString("00") == "10" ||
                            dtpEndDateCheck.Month.ToString("00") == "12")
                    {
                        if (dtpEndDateCheck.Day.ToString("00") != "31")
                        {
                            MessageBox.Show("End Date was wrongly selected. Please select last day of every months.");
                            return;
                        }
                    }
                    else if (dtpEndDateCheck.Day.ToString("00") != "30")
                    {
                        MessageBox.Show("End Date was wrongly selected. Please select last day of every months.");
                        return;
                    }
                }
                    
            }

            //file constructor
            if (RadMonthly.Checked)
            {
                // Monthly names take their date part from the end date and their last part from
                // the month. With location L and end day 31 of month 1 in a year ending 24, the
                // name is L_240131_M_01.csv.
                strYear = dtpEndDateCheck.Year.ToString("0000");
                FileDate = strYear.Substring(2) + dtpEndDateCheck.Month.ToString("00") + dtpEndDateCheck.Day.ToString("00");
                FileInterval = "M";
                FileMonth = dtpStartDateCheck.Month.ToString("00");           
            }
            else
            {
                // Daily names use the start date for the date part, and its day for the last part.
                // Day 7 of month 3 in a year ending 24 gives L_240307_D_07.csv.
                strYear = dtpStartDateCheck.Year.ToString("0000");
                FileDate = strYear.Substring(2) + dtpStartDateCheck.Month.ToString("00") + dtpStartDateCheck.Day.ToString("00");
                FileInterval = "D";
                FileMonth = dtpStartDateCheck.Day.ToString("00");
            }

            //import file constructor
            if (RadMonthly.Checked)
            {
                // Monthly rows carry no day column, so this header and the row built later must
                // keep the same column count.
                ImportHeader = "EID,TxnYear,TxnMonth,TxnAmount,TxnVoid";
            }
            else
            {
                ImportHeader = "EID,TxnYear,TxnMonth,TxnDate,TxnAmount,TxnVoid";
            }
            ImportEND = "END";
            // Both modes take year and month from the start date; in monthly mode validation has
            // already put it in the same month as the end date.
            ImportYear = dtpStartDateCheck.Year.ToString("0000");
            ImportMonth = dtpStartDateCheck.Month.ToString("00");
            ImportDay = dtpStartDateCheck.Day.ToString("00");

            // con.Close is called on success, in the catch and in finally, so the connection is
            // closed however the block exits.
            try
            {
                //server connection
                con.Open();

                String FullPath, networkpath;

                networkpath = "";
                // Each prefix of the folder path is created in turn; for example, "D:\Out\Mall"
                // checks "D:\", then "D:\Out\", then "D:\Out\Mall\". A share path such as
                // "\\Server\Share\Out" starts at "\\Server\Share\", as its shorter prefixes are not
                // folders.
                string[] networkfolders = strDestinationFolder.Split('\\');

                foreach (string networkfolder in networkfolders)
                {
                    if (networkpath == "")
                    {
                        networkpath = networkfolder + "\\";
                    }
                    else
                    {
                        networkpath = networkpath + networkfolder + "\\";
                    }

                    // For "\\Server\Share\Out" the split yields two empty pieces first, so the
                    // prefixes grow as "\", "\\", "\\Server\" and then "\\Server\Share\". The
                    // first three have fewer than four backslashes and are skipped.
                    if (!(strDestinationFolder.StartsWith(@"\\") && networkpath.Count(c => c == '\\') < 4) && !System.IO.Directory.Exists(networkpath))
                    {
                        System.IO.Directory.CreateDirectory(networkpath);
                    }
                }

                //file directory set
                FileInterface = strLocationCode + "_" + FileDate + "_" + FileInterval + "_" + FileMonth + ".csv";
                // FullPath is both where the CSV is written and the local source of the upload;
                // FileInterface alone is the remote name.
                FullPath = strDestinationFolder + @"\" + FileInterface;

                //sql choose
                if (RadMonthly.Checked)
                {
                    // The range runs inclusively from 00:00:00 on the first day to 23:59:59 on the
                    // last, written as string literals compared with CI_CLOSEDATE.
                    strSelect = "select CI_NETSALES, CI_TRANSVOID" +
                    " from POS_CLOSEINFO where CI_CLOSEDATE >= '" +
                    strStartDate +
                    " 00:00:00' and CI_CLOSEDATE <= '" +
                    strEndDate +
                    " 23:59:59'";
                    // Uses the same range as the row query, which serves only to test that at
                    // least one row exists.
                    strSelectSUM = "select sum(CI_NETSALES), sum(CI_TRANSVOID)" +
                    " from POS_CLOSEINFO where CI_CLOSEDATE >= '" +
                    strStartDate +
                    " 00:00:00' and CI_CLOSEDATE <= '" +
                    strEndDate +
                    " 23:59:59'";
                }
                else
                {
                    // Daily mode puts the start date in both bounds, covering that single day.
                    strSelect = "select CI_NETSALES, CI_TRANSVOID" +
                    " from POS_CLOSEINFO where CI_CLOSEDATE >= '" +
                    strStartDate +
                    " 00:00:00' and CI_CLOSEDATE <= '" +
                    strStartDate +
                    " 23:59:59'";
                    strSelectSUM = "select sum(CI_NETSALES), sum(CI_TRANSVOID)" +
                    " from POS_CLOSEINFO where CI_CLOSEDATE >= '" +
                    strStartDate +
                    " 00:00:00' and CI_CLOSEDATE <= '" +
                    strStartDate +
                    " 23:59:59'";
                }

                //check SQL command
                resSelect = new FirebirdSql.Data.FirebirdClient.FbCommand(strSelect, con);
                // If the range has no rows, the user is told and no file is written or uploaded.
                iReader = resSelect.ExecuteReader();
                if (iReader.Read())
                {
                    resSelectSUM = new FirebirdSql.Data.FirebirdClient.FbCommand(strSelectSUM, con);
                    iReaderSUM = resSelectSUM.ExecuteReader();
                    // A SUM query returns one row even when its sums are null; a sum is null when
                    // every value in range is null, and the DBNull checks below turn that into 0.
                    if (iReaderSUM.Read())
                    {
                        
                        // FileMode.Create replaces an existing file of the same name, so
                        // generating the same day or month again overwrites the local copy.
                        ioFile = System.IO.File.Open(FullPath, System.IO.FileMode.Create);
                        sw = new System.IO.StreamWriter(ioFile);

                        sw.WriteLine(ImportHeader);

                        // A null sum is written as "0.00".
                        if (iReaderSUM.GetValue(0) == DBNull.Value)
                        {
                            dNetSales = 0;
                            // "0.00" gives two decimals and no thousands separator, so 1234.5
                            // becomes "1234.50". The decimal mark is always a point, whatever the
                            // culture, so that it never adds a column to the row.
                            strNetSales = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00}", dNetSales);
                        }
                        else
                        {
                            dNetSales = iReaderSUM.GetDouble(0);
                            strNetSales = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00}", dNetSales);
                        }

                        if (iReaderSUM.GetValue(1) == DBNull.Value)
                        {
                            dVoid = 0;
                            strVoid = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00}", dVoid);
                        }
                        else
                        {
                            dVoid = iReaderSUM.GetDouble(1);
                            strVoid = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00}", dVoid);
                        }
                        // With location L, month 3, day 7, net 1234.5 and void 12, a daily row
                        // reads L,<year>,03,07,1234.50,12.00; a monthly row leaves out the day
                        // field.
                        if (RadMonthly.Checked)
                        {
                            ImportEID = strLocationCode + "," + ImportYear + "," + ImportMonth + "," + strNetSales + "," + strVoid;
                        }
                        else
                        {
                            ImportEID = strLocationCode + "," + ImportYear + "," + ImportMonth + "," + ImportDay + "," + strNetSales + "," + strVoid;
                        }
                        sw.WriteLine(ImportEID);
                        sw.WriteLine(ImportEND);

                        //close stream and file access
                        sw.Close();
                        // Closing the writer flushes its buffer, so the file is complete on disk
                        // before it is uploaded.
                        ioFile.Close();

                        #region Ftp Connection
                        //Ftp Connection
                        ftp.PutFile(FullPath, FileInterface);
                        // Closing the session and resetting the label means the next generation
                        // needs another connect.
                        ftp.Close();
                        //Ftp Server Connection Disconnect
                        lblFtpStatusVal.Text = "Disconnected";
                        lblFtpStatusVal.ForeColor = Color.Red;
                        #endregion

                        //compelet the file system
                        MessageBox.Show("Interface File Generate Successfully. The File was submitted to Ftp Server.");

                    }
                    else
                    {
                        //didn't compelet the query
                        MessageBox.Show("The Query Statement was miss out.");
                    }

                    //close database value
                    iReaderSUM.Close();

                }
                else
                {
                    //didn't compelet the query
                    MessageBox.Show("No Net Sales Figure to Generated. Either not preforming Day End process or Database contain no value.");
                }

                //close database value
                iReader.Close();

                //server Disconnection
                con.Close();
            }
            catch (System.Exception exp)
            {
                //server Disconnection
                con.Close();
                // The full exception goes to the console, while the user sees only its message.
                Console.WriteLine("{0} Exception caught.", exp);
                MessageBox.Show(exp.Message);
            }
            finally
            {
                //server Disconnection
                con.Close();
            }
            
        }

        #region Ftp Connection

        /// <summary>
        /// Open runs before Login. If either one throws, the status label keeps its previous text
        /// and the message adds a hint about the likely cause.
        /// </summary>
        private void btnFtpConnect_Click(object sender, EventArgs e)
        {
            //Ftp Server Connected
            try
            {
                ftp.Open();
                ftp.Login();
                lblFtpStatusVal.Text = "Connected";
                lblFtpStatusVal.ForeColor = Color.Green;
            }
            catch (System.Exception exp)
            {
                MessageBox.Show(exp.Message + ". Server IP, Ftp User Name or Ftp Password was wrong");
            }

        }

        #endregion

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Ends the message loop, which closes the form and returns from Application.Run in
            // Main.
            Application.Exit();
        }
    }
}
