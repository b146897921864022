/*
 * Runs the interface-file window under xUnit against live Firebird and FTP servers. Tests seed
 * POS_CLOSEINFO rows, show the form, and set its mode and dates through controls looked up by
 * name. They then click buttons and check the message box text, the FTP status label, and the file
 * written both locally and on the FTP server. Settings come from the same app configuration the
 * program reads, and SetSetting edits it in memory for the whole process, so a test that changes a
 * value must restore it.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using FluentFTP;
using Xunit;

namespace InterfaceFile.Tests
{
    // Drives frmInterfaceFile as Program.Main creates it, against the Firebird and FTP servers
    // that setup.sh starts.
    public class FormTests
    {
        static string Setting(string key)
        {
            // AppSettings returns null for a key that is not configured, so callers here get null
            // rather than an exception.
            return ConfigurationManager.AppSettings[key];
        }

        // Sets a key of the settings that the program reads, in the configuration that Mono's
        // config system keeps.
        static void SetSetting(string key, string value)
        {
            // Reflection reaches the configuration object already loaded for the process, so the
            // program's next AppSettings read sees the change; nothing is saved to the config
            // file.
            var system = typeof(ConfigurationManager).GetProperty("ConfigurationSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var config = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            // The key must already exist in the file, because the collection indexer gives null
            // for an unknown key and setting Value then throws.
            config.AppSettings.Settings[key].Value = value;
        }

        static frmInterfaceFile ShowForm()
        {
            var form = new frmInterfaceFile();
            form.Show();
            // Lets the messages queued by showing the window be handled before a test reads or
            // changes any control.
            Application.DoEvents();
            return form;
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // The indexer searches only the form's direct children and gives null for an unknown
            // name, so a misspelt name fails later with a NullReferenceException.
            return (T)form.Controls[name];
        }

        // Clicks the button and returns the text of the message box it shows, or null.
        static string Click(Form form, string button)
        {
            string message = null;
            // A Windows Forms timer ticks on the UI thread. A modal message box opened inside the
            // click handler pumps messages, so the ticks still run while PerformClick is blocked.
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The tested form itself is in OpenForms too, but it has no msgbox_text field and
                // is skipped.
                foreach (Form open in Application.OpenForms)
                {
                    var text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        message = (string)text.GetValue(open);
                        // Closing the box ends its modal loop, so the click handler and
                        // PerformClick can return; without this the test would hang.
                        open.Close();
                        return;
                    }
                }
            };
            timer.Start();
            Find<Button>(form, button).PerformClick();
            // If the handler showed no message box, the tick never found one and the result stays
            // null.
            timer.Stop();
            return message;
        }

        static string Status(Form form)
        {
            return Find<Label>(form, "lblFtpStatusVal").Text;
        }

        static frmInterfaceFile ConnectedForm(bool monthly, DateTime start, DateTime end)
        {
            var form = ShowForm();
            // Choosing the mode goes through the radio buttons, so the form's own mode-switch
            // handling runs as it would for a user.
            Find<RadioButton>(form, monthly ? "RadMonthly" : "radDaily").Checked = true;
            Find<DateTimePicker>(form, "dtpStartDate").Value = start;
            Find<DateTimePicker>(form, "dtpEndDate").Value = end;
            // A successful connect must show no message box and set the status label to Connected.
            Assert.Null(Click(form, "btnFtpConnect"));
            Assert.Equal("Connected", Status(form));
            return form;
        }

        // Replaces the close records from the start of the first day to the end of the last day.
        static void CloseRecords(DateTime first, DateTime last, params object[][] rows)
        {
            // Builds the login from the same settings the program uses, on Firebird's port 3050.
            using (var con = new FbConnection("User=" + Setting("DatabaseUserName") + ";Password=" + Setting("DatabasePassword") +
                ";Database=" + Setting("Database") + ";DataSource=" + Setting("DataSource") + ";Port=3050;"))
            {
                con.Open();
                // The range is half-open: from midnight of the first day up to midnight after the
                // last. For example, first and last on the same day clear only that day's records.
                var delete = new FbCommand("delete from POS_CLOSEINFO where CI_CLOSEDATE >= @first and CI_CLOSEDATE < @next", con);
                delete.Parameters.AddWithValue("@first", first.Date);
                delete.Parameters.AddWithValue("@next", last.Date.AddDays(1));
                delete.ExecuteNonQuery();
                foreach (var row in rows)
                {
                    var insert = new FbCommand("insert into POS_CLOSEINFO (CI_CLOSEDATE, CI_NETSALES, CI_TRANSVOID) values (@date, @sales, @void)", con);
                    insert.Parameters.AddWithValue("@date", row[0]);
                    // A null amount is stored as SQL NULL rather than failing, which lets a test
                    // check how the program reads missing values.
                    insert.Parameters.AddWithValue("@sales", row[1] ?? DBNull.Value);
                    insert.Parameters.AddWithValue("@void", row[2] ?? DBNull.Value);
                    insert.ExecuteNonQuery();
                }
            }
        }

        static string LocalFile(string name)
        {
            var path = Path.Combine(Setting("DestinationFolder"), name);
            // Null means no file was written, which the refusal tests rely on.
            if (!File.Exists(path)) return null;
            return File.ReadAllText(path);
        }

        static void DeleteLocalFile(string name)
        {
            // File.Delete does not throw when the file is absent, so this can run before the file
            // was ever written.
            File.Delete(Path.Combine(Setting("DestinationFolder"), name));
        }

        static string FtpFile(string name)
        {
            using (var client = new FtpClient(Setting("FtpLocation"), Setting("FtpUserName"), Setting("FtpPassword")))
            {
                client.Connect();
                byte[] bytes;
                // DownloadBytes reports failure by returning false rather than throwing, hence the
                // assert.
                Assert.True(client.DownloadBytes(out bytes, name));
                // Deleting the uploaded file stops a later run from passing on a stale copy.
                client.DeleteFile(name);
                return System.Text.Encoding.ASCII.GetString(bytes);
            }
        }

        // Generates the file, checks that the same file reached the FTP server and the link was
        // dropped, and returns its text.
        static string Generate(Form form, string name)
        {
            // The same button generates both daily and monthly files; only its caption changes
            // with the mode.
            Assert.StartsWith("Interface File Generate Successfully", Click(form, "btnGenerateDaily"));
            var text = LocalFile(name);
            // The file on the FTP server must match the local file byte for byte, as ASCII text.
            Assert.Equal(text, FtpFile(name));
            // After a generate, the status label must show the link as closed again.
            Assert.Equal("Disconnected", Status(form));
            return text;
        }

        [Fact]
        public void StartOpensInDailyMode()
        {
            var form = ShowForm();
            Assert.False(Find<DateTimePicker>(form, "dtpEndDate").Visible);
            Assert.False(Find<Label>(form, "lblEndDate").Visible);
            Assert.Equal("Date :", Find<Label>(form, "lblStartDate").Text);
            form.Close();
        }

        [Fact]
        public void RadioButtonsSwitchMode()
        {
            var form = ShowForm();
            Find<RadioButton>(form, "RadMonthly").Checked = true;
            Assert.True(Find<DateTimePicker>(form, "dtpEndDate").Visible);
            Assert.Equal("Start Date :", Find<Label>(form, "lblStartDate").Text);
            Assert.Equal("Generate Montly Interface File", Find<Button>(form, "btnGenerateDaily").Text);

            Find<RadioButton>(form, "radDaily").Checked = true;
            Assert.False(Find<DateTimePicker>(form, "dtpEndDate").Visible);
            Assert.Equal("Date :", Find<Label>(form, "lblStartDate").Text);
            Assert.Equal("Generate Daily Interface File", Find<Button>(form, "btnGenerateDaily").Text);
            form.Close();
        }

        [Fact]
        public void FtpConnectTurnsLabelConnected()
        {
            // Connecting and closing is the whole test; ConnectedForm's own asserts do the
            // checking.
            ConnectedForm(false, DateTime.Today, DateTime.Today).Close();
        }

        [Fact]
        public void GenerateDailyWritesAndUploadsTheDaysSums()
        {
            var day = new DateTime(2031, 3, 5);
            // The day and the day after are cleared. The rows at 10:00 (100.25, 1.5) and one
            // second before midnight (200.5, 2.25) add up to 300.75 and 3.75, while the row at the
            // next midnight (999, 9) must be left out.
            CloseRecords(day, day.AddDays(1),
                new object[] { day.AddHours(10), 100.25m, 1.5m },
                new object[] { day.AddDays(1).AddSeconds(-1), 200.5m, 2.25m },
                new object[] { day.AddDays(1), 999m, 9m });
            var form = ConnectedForm(false, day, day);

            Assert.Equal("EID,TxnYear,TxnMonth,TxnDate,TxnAmount,TxnVoid\nHV01,2031,03,05,300.75,3.75\nEND\n",
                Generate(form, "HV01_310305_D_05.csv"));
            form.Close();
        }

        [Fact]
        public void GenerateMonthlyWritesAndUploadsTheMonthsSums()
        {
            var first = new DateTime(2031, 4, 1);
            var last = new DateTime(2031, 4, 30);
            // Boundary rows: the one a second before the first day and the one at midnight after
            // the last day are excluded. The two inside the month give 1000 + 234.56 = 1234.56 and
            // 10 + 0.44 = 10.44.
            CloseRecords(first.AddDays(-1), last.AddDays(1),
                new object[] { first.AddSeconds(-1), 999m, 9m },
                new object[] { first, 1000m, 10m },
                new object[] { last.AddDays(1).AddSeconds(-1), 234.56m, 0.44m },
                new object[] { last.AddDays(1), 999m, 9m });
            var form = ConnectedForm(true, first, last);

            Assert.Equal("EID,TxnYear,TxnMonth,TxnAmount,TxnVoid\nHV01,2031,04,1234.56,10.44\nEND\n",
                Generate(form, "HV01_310430_M_04.csv"));
            form.Close();
        }

        [Fact]
        public void GenerateDailyWritesIntoAShareFolder()
        {
            var day = new DateTime(2031, 9, 10);
            // With the same first and last day, only that day's records are replaced.
            CloseRecords(day, day, new object[] { day.AddHours(12), 5m, 1m });
            var form = ConnectedForm(false, day, day);
            // The destination folder as the share path "\\var\tmp\InterfaceFile", which Mono maps back to it.
            typeof(frmInterfaceFile).GetField("strDestinationFolder", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(form, @"\\" + Setting("DestinationFolder").Trim('/').Replace('/', '\\'));

            // The line must still hold both amounts with two decimals, showing that writing
            // through the share path changed nothing in the content.
            Assert.Contains("\nHV01,2031,09,10,5.00,1.00\n", Generate(form, "HV01_310910_D_10.csv"));
            form.Close();
        }

        [Fact]
        public void GenerateUsesTheDatabaseLoginOfTheSettings()
        {
            var password = Setting("DatabasePassword");
            // Only the database password is wrong, so the FTP connect in ConnectedForm still
            // succeeds and the failure comes from the generate step.
            SetSetting("DatabasePassword", "wrong");
            try
            {
                var day = new DateTime(2031, 9, 11);
                var form = ConnectedForm(false, day, day);
                Assert.Contains("password", Click(form, "btnGenerateDaily"));
                form.Close();
            }
            finally
            {
                // Restoring in finally matters because the in-memory setting is shared by every
                // later test in the process.
                SetSetting("DatabasePassword", password);
            }
        }

        [Fact]
        public void ExitClosesTheWindow()
        {
            var form = ShowForm();
            // Exit shows no message box, so Click returns null here.
            Click(form, "btnExit");
            // Lets the close finish; a modeless form that is closed is disposed.
            Application.DoEvents();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void GenerateIsRefusedWhileDisconnected()
        {
            var day = new DateTime(2031, 6, 10);
            CloseRecords(day, day, new object[] { day.AddHours(12), 50m, 1m });
            // Deleting the file first is what lets the Null check below prove that this click
            // wrote nothing.
            DeleteLocalFile("HV01_310610_D_10.csv");
            // No connect is clicked, so the status stays Disconnected.
            var form = ShowForm();
            Find<DateTimePicker>(form, "dtpStartDate").Value = day;

            Assert.Equal("The Interface File can not be generated. Ftp Status was not connected.", Click(form, "btnGenerateDaily"));
            Assert.Null(LocalFile("HV01_310610_D_10.csv"));
            form.Close();
        }

        [Fact]
        public void DayWithoutCloseRecordsWritesNoFile()
        {
            var day = new DateTime(2031, 7, 10);
            // Passing no rows just empties the day.
            CloseRecords(day, day);
            DeleteLocalFile("HV01_310710_D_10.csv");
            var form = ConnectedForm(false, day, day);

            Assert.StartsWith("No Net Sales Figure to Generated.", Click(form, "btnGenerateDaily"));
            Assert.Null(LocalFile("HV01_310710_D_10.csv"));
            form.Close();
        }

        [Fact]
        public void NullAmountsAreWrittenAsZero()
        {
            var day = new DateTime(2031, 8, 10);
            CloseRecords(day, day, new object[] { day.AddHours(12), null, null });
            var form = ConnectedForm(false, day, day);

            // Null sales and void amounts come out as 0.00 instead of failing the generate.
            Assert.Contains("\nHV01,2031,08,10,0.00,0.00\n", Generate(form, "HV01_310810_D_10.csv"));
            form.Close();
        }

        [Theory]
        [InlineData("2031-12-01", "2032-12-31", "Start Date and End Date was not in same Year. Please select accordingly.")]
        [InlineData("2031-04-01", "2031-05-31", "Start Date and End Date was not in same month. Please select accordingly.")]
        [InlineData("2031-04-02", "2031-04-30", "Start Date was wrongly selected. Please select 1st day of every months.")]
        [InlineData("2031-01-01", "2031-01-30", "End Date was wrongly selected. Please select last day of every months.")]
        [InlineData("2031-04-01", "2031-04-29", "End Date was wrongly selected. Please select last day of every months.")]
        [InlineData("2032-02-01", "2032-02-28", "End Date was wrongly selected. Please select last day of every months.")]
        [InlineData("2031-02-01", "2031-02-27", "End Date was wrongly selected. Please select last day of every months.")]
        public void MonthlyDateRulesRefuseOtherRanges(string start, string end, string message)
        {
            var form = ConnectedForm(true, DateTime.Parse(start), DateTime.Parse(end));
            Assert.Equal(message, Click(form, "btnGenerateDaily"));
            form.Close();
        }

        [Fact]
        public void FtpConnectWithWrongPasswordStaysDisconnected()
        {
            var form = ShowForm();
            // The form's private connection is swapped for one with a wrong FTP password before
            // the click, so Login is refused.
            typeof(frmInterfaceFile).GetField("ftp", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(form, new FtpLib.FtpConnection(Setting("FtpLocation"), Setting("FtpUserName"), "wrong"));

            Assert.EndsWith(". Server IP, Ftp User Name or Ftp Password was wrong", Click(form, "btnFtpConnect"));
            // A refused login must leave the label at Disconnected.
            Assert.Equal("Disconnected", Status(form));
            form.Close();
        }
    }
}
