using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using DaltaRo;
using Directory_Listing_to_File;
using Xunit;

// Program keeps the run state in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DirectoryListingtoFile.Tests
{
    /// <summary>
    /// Each job through Form1's own run, against the web stand-in from stubs/, which every request
    /// reaches through the proxy; each test gets its own export folder and settings key.
    /// </summary>
    public class FormRunTests : IDisposable
    {
        private const string Google = "http://maps.google.com", Bing = "http://www.bing.com", YellowPages = "http://www.yellowpages.com";
        private const string TestKeys = "Software\\Directory Listing to File Tests";
        private readonly string exportFolder = Path.Combine(Path.GetTempPath(), "listings-" + Guid.NewGuid().ToString("N"));

        static FormRunTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            new WebStandIn.StandIn(Path.Combine(Path.GetDirectoryName(new Uri(typeof(WebStandIn.StandIn).Assembly.CodeBase).LocalPath), "businesses.txt")).Start(port);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        public FormRunTests()
        {
            // A unique subkey per test keeps settings and registration saved by one test from
            // being loaded by another.
            Program.RegKey = TestKeys + "\\" + Guid.NewGuid().ToString("N");
            // registered is static and some tests set it to true, so it is reset before each test.
            Program.registered = false;
        }

        public void Dispose()
        {
            // With false as the second argument, no exception is raised when the tree was never
            // created.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(TestKeys, false);
            if (Directory.Exists(exportFolder))
            { Directory.Delete(exportFolder, true); }
        }

        /// <summary>
        /// Items are found by their text. An engine or format missing from the list gives index -1,
        /// which SetItemChecked rejects. A delay of 0 keeps runs fast, and extensions are
        /// pipe-delimited.
        /// </summary>
        private Form1 NewForm(string engine, string format, params string[] terms)
        {
            Form1 form = new Form1();
            form.txtSearchTerms.Lines = terms;
            form.clbSearchEngines.SetItemChecked(form.clbSearchEngines.Items.IndexOf(engine), true);
            form.clbOutputFormats.SetItemChecked(form.clbOutputFormats.Items.IndexOf(format), true);
            form.txtExportFolder.Text = exportFolder;
            form.nudDelay.Value = 0;
            form.cboOverorAppend.Text = "Append";
            form.txtAllowedExtensions.Text = "|htm|html|php|";
            return form;
        }

        private static void Run(Form1 form)
        {
            // The stopped-run test clears Program.boolContinue between these two calls, so a stop
            // set after PrepareRun is still seen by RunSearch.
            form.PrepareRun();
            form.RunSearch();
        }

        private string[] Rows(params string[] path)
        {
            // Rows("maps.google.com", "plumbers Austin.csv") reads
            // exportFolder\maps.google.com\plumbers Austin.csv.
            return File.ReadAllLines(Path.Combine(new[] { exportFolder }.Concat(path).ToArray()));
        }

        private static string[] Columns(string row)
        {
            // Expects every field to be double-quoted and joined by "," and does no unescaping.
            // "\"a\",\"b\"" loses its outer quotes and splits into a and b.
            return row.Substring(1, row.Length - 2).Split(new[] { "\",\"" }, StringSplitOptions.None);
        }

        [Fact]
        public void GoogleMapsRunWritesEveryPageToTheTermFileAndAllWithEachPhoneOnce()
        {
            // An unregistered run stops after the first page, as the refused-registration test
            // shows, so this test registers to reach both pages.
            Program.registered = true;
            Run(NewForm(Google, "CSV", "plumbers Austin"));

            // 16 listings on two pages: two share a phone and one has none.
            string[] rows = Rows("maps.google.com", "plumbers Austin.csv");
            Assert.Equal(14, rows.Length);
            Assert.Equal(rows, Rows("All.csv"));
            Assert.Single(rows, row => Columns(row)[6] == "512-555-0103");
            Assert.Contains(rows, row => Columns(row)[0] == "South Congress Plumbing");
            Assert.Equal(new[] { "Smith  &  Sons Plumbing", "1200 Lamar Blvd", "Austin", "TX", "78701", "US", "512-555-0101", "http://www.smithsons.example", "1200 Lamar Blvd, Austin, TX 78701", "", "", "" }, Columns(rows[0]));
        }

        [Fact]
        public void BingRunWritesRowsOfNineColumns()
        {
            Run(NewForm(Bing, "CSV", "electricians Austin"));

            string[] rows = Rows("www.bing.com", "electricians Austin.csv");
            Assert.Equal(2, rows.Length);
            // Google rows have twelve columns. A Bing row must have nine.
            Assert.All(rows, row => Assert.Equal(9, Columns(row).Length));
        }

        [Fact]
        public void YellowPagesRunListsATermWithoutNearAndGoesOnWithTheNext()
        {
            // The first term has no "Near" and should log an error without ending the run. The
            // second term is sent as path segment "Austin-TX" with category q.
            Run(NewForm(YellowPages, "CSV", "electricians", "electricians Near Austin, TX"));

            Assert.StartsWith("electricians on http://www.yellowpages.com: ", Program.errorList);
            // Splitting on CRLF and finding exactly one entry shows the second term logged no
            // error.
            Assert.Single(Program.errorList.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
            string[] rows = Rows("www.yellowpages.com", "electricians Near Austin, TX.csv");
            Assert.Equal(new[] { "Bright Spark Electric", "Live Wire Electricians" }, rows.Select(row => Columns(row)[0]));
            // For Yellow Pages, column 8 starts with the business name, unlike the address-only
            // column 8 of a Google row.
            Assert.Equal("Bright Spark Electric, 600 W 6th St, Austin, TX 78701", Columns(rows[0])[8]);
        }

        [Fact]
        public void OverwriteWithHeadersStartsEachTsvFileWithTheHeaderRow()
        {
            Directory.CreateDirectory(exportFolder);
            // Overwrite must discard this earlier row, leaving the header and the two listings,
            // three lines in all.
            File.WriteAllText(Path.Combine(exportFolder, "All.tsv"), "a row of an earlier run\n");
            Form1 form = NewForm(Google, "TSV", "electricians Austin");
            form.cboOverorAppend.Text = "Overwrite";
            form.chkHeaders.Checked = true;
            form.txtHeaders.Lines = new[] { "Company", "Address" };
            Run(form);

            string[] all = Rows("All.tsv");
            Assert.Equal(3, all.Length);
            Assert.Equal("Company\tAddress", all[0]);
            Assert.StartsWith("Bright Spark Electric\t600 W 6th St\t", all[1]);
            string[] term = Rows("maps.google.com", "electricians Austin.tsv");
            Assert.Equal("Company\tAddress", term[0]);
            Assert.StartsWith("\"Live Wire Electricians\t", term[2]);
        }

        [Fact]
        public void HarvestFillsTheLastColumnsFromTheListingsWebSite()
        {
            Form1 form = NewForm(Google, "CSV", "electricians Austin");
            form.chkHarvest.Checked = true;
            form.nudHarvestMaxLinks.Value = 10;
            form.nudHarvestDepth.Value = 1;
            // Append mode keeps both runs in one file: rows 0 and 1 come from this depth-1 run and
            // row 2 from the depth-0 run below.
            Run(form);
            // The e-mail is two links from the home page, past depth 0.
            form.nudHarvestDepth.Value = 0;
            Run(form);

            string[] rows = Rows("maps.google.com", "electricians Austin.csv");
            Assert.Equal(new[] { "hello@brightspark.example;", "512-555-0301 ", "http://www.facebook.com/brightspark" }, Columns(rows[0]).Skip(9));
            Assert.Equal(new[] { "", "", "" }, Columns(rows[1]).Skip(9));
            // At depth 0 only the home page is read, so the phone and Facebook are found but not
            // the e-mail.
            Assert.Equal(new[] { "", "512-555-0301 ", "http://www.facebook.com/brightspark" }, Columns(rows[2]).Skip(9));
        }

        [Fact]
        public void StoppedRunFetchesNoPage()
        {
            Form1 form = NewForm(Google, "CSV", "plumbers Austin");
            form.PrepareRun();
            // Clearing the flag after PrepareRun must stop RunSearch before any file is written.
            Program.boolContinue = false;
            form.RunSearch();

            Assert.False(File.Exists(Path.Combine(exportFolder, "All.csv")));
        }

        [Fact]
        public void SettingsSavedByOneFormAreReadBackByTheNext()
        {
            // The new subkey is still empty at this point, so loading yields the defaults, Google
            // and CSV.
            Form1 fresh = new Form1();
            fresh.LoadSettings();
            Assert.Equal(new[] { Google }, fresh.clbSearchEngines.CheckedItems.Cast<string>());
            Assert.Equal(new[] { "CSV" }, fresh.clbOutputFormats.CheckedItems.Cast<string>());

            Form1 first = NewForm(YellowPages, "PSV", "plumbers Near Austin, TX", "electricians Near Dallas, TX");
            first.nudDelay.Value = 1500;
            first.nudPageStart.Value = 2;
            first.cboOverorAppend.Text = "Overwrite";
            first.chkHarvest.Checked = true;
            first.nudHarvestDepth.Value = 2;
            first.nudHarvestMaxLinks.Value = 25;
            first.chkHeaders.Checked = true;
            first.txtHeaders.Lines = new[] { "Company", "Phone" };
            first.SaveSettings();

            Form1 next = new Form1();
            // SaveSettings and LoadSettings both use Program.RegKey, which is unchanged within the
            // test.
            next.LoadSettings();
            Assert.Equal(first.txtSearchTerms.Lines, next.txtSearchTerms.Lines);
            Assert.Equal(new[] { YellowPages }, next.clbSearchEngines.CheckedItems.Cast<string>());
            Assert.Equal(new[] { "PSV" }, next.clbOutputFormats.CheckedItems.Cast<string>());
            Assert.Equal(exportFolder, next.txtExportFolder.Text);
            Assert.Equal(new[] { 1500m, 2m, 2m, 25m }, new[] { next.nudDelay.Value, next.nudPageStart.Value, next.nudHarvestDepth.Value, next.nudHarvestMaxLinks.Value });
            Assert.Equal("Overwrite", next.cboOverorAppend.Text);
            Assert.True(next.chkHarvest.Checked && next.chkHeaders.Checked);
            Assert.Equal("|htm|html|php|", next.txtAllowedExtensions.Text);
            Assert.Equal(new[] { "Company", "Phone" }, next.txtHeaders.Lines);
        }

        [Fact]
        public void RefusedRegistrationStoresNothingAndTheRunStaysOnTheFirstPage()
        {
            Form1 form = NewForm(Google, "CSV", "plumbers Austin");
            form.txtKey.Text = "ABCD-1234-EFGH";
            form.txtEmail.Text = "ann@example.com";
            form.txtFirst.Text = "Ann";
            form.txtLast.Text = "Lee";
            Assert.False(form.Register());
            Assert.False(Program.registered);
            Assert.Null(new Registry().RegReadBinary(Program.RegKey, "Key"));
            Assert.Null(new Registry().RegReadString(Program.RegKey, "Email"));

            // The first page holds ten of the 16 listings: two share a phone and one has none.
            Run(form);
            // Ten listings on page one, less the shared-phone duplicate and the phoneless one,
            // gives 8 rows.
            Assert.Equal(8, Rows("maps.google.com", "plumbers Austin.csv").Length);
        }

        [Fact]
        public void StoredRegistrationIsAskedAgainAtStartAndARefusalUnregisters()
        {
            OBRARO_License ann = new OBRARO_License("ABCD-1234-EFGH", "ann@example.com", "Ann", "Lee", "Directory Listing to File");
            Registry registry = new Registry();
            registry.RegWriteString(Program.RegKey, "Email", ann.email);
            registry.RegWriteString(Program.RegKey, "FirstName", ann.first);
            registry.RegWriteString(Program.RegKey, "LastName", ann.last);
            // Here the key is encrypted with the licence data itself, so a read-back must use the
            // same email and names.
            registry.RegWriteBinary(Program.RegKey, "Key", new Encryptor().Encrypt(ann, ann.key));
            Program.registered = true;

            Form1 form = new Form1();
            // CheckRegistration asks the licence server again. Its refusal clears registered and
            // marks the title "unregistered".
            form.CheckRegistration();
            Assert.False(Program.registered);
            Assert.Contains("unregistered", form.Text);
        }

        [Fact]
        public void StoredKeyDecryptsOnlyWithTheSameLicenceData()
        {
            OBRARO_License ann = new OBRARO_License("ABCD-1234-EFGH", "ann@example.com", "Ann", "Lee", "Directory Listing to File");
            byte[] stored = new Encryptor().Encrypt(ann, ann.key);

            // The licence passed here has an empty key yet still decrypts, showing the stored key
            // depends on the other licence fields.
            Assert.Equal("ABCD-1234-EFGH", new Encryptor().Decrypt(new OBRARO_License("", "ann@example.com", "Ann", "Lee", "Directory Listing to File"), stored));
            string other = null;
            try
            {
                // Another person's data may throw CryptographicException or return a different
                // string. Either way the key must not come back.
                other = new Encryptor().Decrypt(new OBRARO_License("", "bob@example.com", "Bob", "Ray", "Directory Listing to File"), stored);
            }
            catch (CryptographicException)
            {
            }
            Assert.NotEqual("ABCD-1234-EFGH", other);
        }
    }
}
