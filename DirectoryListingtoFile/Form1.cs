/*
 * Drives the main window. At load, settings go from the registry into Program's static fields and
 * then into the controls. On save, start and close they go back from the controls into Program and
 * the registry. Start prepares the folders and files on the UI thread, and then the background
 * worker runs every search term against every checked engine. Its progress reports are shown by
 * handlers on the UI thread. Stop only clears Program.boolContinue, which the page loop checks
 * before each page. Program.registered is set at load and on Register, and when it is false each
 * term and engine is limited to one page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using DaltaRo;

namespace Directory_Listing_to_File
{
    /// <summary>
    /// The main window. It copies its controls into Program, keeps them in the registry and runs
    /// each search term on each chosen engine, page by page, on a background worker.
    /// </summary>
    partial class Form1 : Form
    {
        private const string Product = "Directory Listing to File";
        /// <summary>
        /// RunSearch resets Program.maxPages to this value before each engine, so a value left by
        /// the previous term or engine does not carry over.
        /// </summary>
        private static readonly int startingMaxPages = Program.maxPages;
        private readonly Registry registry = new Registry();
        private readonly FileTasks filetask = new FileTasks();
        /// <summary>
        /// The non-blank terms fixed by PrepareRun; RunSearch reads this array on the worker thread
        /// instead of the text box.
        /// </summary>
        private string[] searchTerms = new string[0];

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Must be set before LoadSettings and CheckRegistration, since every registry read and
            // write uses this key.
            Program.RegKey = "Software\\" + Product;
            LoadSettings();
            CheckRegistration();
        }

        /// <summary>
        /// Reads every setting back from the registry. A setting never saved keeps Program's
        /// starting value.
        /// </summary>
        internal void LoadSettings()
        {
            // Array settings never saved fall back on their own defaults: no terms, only the
            // maps.google.com engine, CSV, and no headers.
            txtSearchTerms.Lines = registry.RegReadStringArray(Program.RegKey, "SearchTerms") ?? new string[0];
            Program.SearchEngines = registry.RegReadStringArray(Program.RegKey, "SearchEngines") ?? new string[] { "http://maps.google.com" };
            Program.OutputFormats = registry.RegReadStringArray(Program.RegKey, "OutputFormats") ?? new string[] { "CSV" };
            Program.Headers = registry.RegReadStringArray(Program.RegKey, "Headers") ?? new string[0];
            // Scalar settings come back as text through ReadSetting and numeric ones are parsed,
            // so a stored value that is not a number makes int.Parse or decimal.Parse throw here.
            Program.ExportFolder = ReadSetting("ExportFolder", Program.ExportFolder);
            Program.DelaySec = int.Parse(ReadSetting("DelaySec", Program.DelaySec));
            Program.PageStart = decimal.Parse(ReadSetting("PageStart", Program.PageStart));
            Program.OverorAppend = ReadSetting("OverorAppend", Program.OverorAppend);
            Program.HarvestEnabled = ReadSetting("HarvestEnabled", Program.HarvestEnabled);
            Program.HarvestDepth = int.Parse(ReadSetting("HarvestDepth", Program.HarvestDepth));
            Program.HarvestMaxLinks = int.Parse(ReadSetting("HarvestMaxLinks", Program.HarvestMaxLinks));
            Program.AllowedExtensions = ReadSetting("AllowedExtensions", Program.AllowedExtensions);
            Program.HeadersEnabled = ReadSetting("HeadersEnabled", Program.HeadersEnabled);

            // The controls are filled from Program, not from the registry directly.
            CheckItems(clbSearchEngines, Program.SearchEngines);
            CheckItems(clbOutputFormats, Program.OutputFormats);
            txtExportFolder.Text = Program.ExportFolder;
            // Setting a NumericUpDown Value outside its Minimum and Maximum throws, so a stored
            // PageStart of 0 would fail against nudPageStart's minimum of 1.
            nudDelay.Value = Program.DelaySec;
            nudPageStart.Value = Program.PageStart;
            cboOverorAppend.Text = Program.OverorAppend;
            // Yes/no settings are kept as the strings "Yes" and "No"; any other stored text leaves
            // the box unchecked.
            chkHarvest.Checked = Program.HarvestEnabled == "Yes";
            nudHarvestDepth.Value = Program.HarvestDepth;
            nudHarvestMaxLinks.Value = Program.HarvestMaxLinks;
            txtAllowedExtensions.Text = Program.AllowedExtensions;
            chkHeaders.Checked = Program.HeadersEnabled == "Yes";
            txtHeaders.Lines = Program.Headers;
        }

        private string ReadSetting(string strRegValue, object startingValue)
        {
            // Returns the stored string, or the starting value as text: an int starting value of 0
            // comes back as "0" for the caller to parse.
            return registry.RegReadString(Program.RegKey, strRegValue) ?? Convert.ToString(startingValue);
        }

        private void CheckItems(CheckedListBox list, string[] checkedItems)
        {
            // Checks exactly the items whose text is in the saved list (a case-sensitive match)
            // and unchecks the rest; saved names not in the list are ignored.
            for (int i = 0; i < list.Items.Count; i++)
            { list.SetItemChecked(i, checkedItems.Contains(list.Items[i].ToString())); }
        }

        /// <summary>
        /// Copies the controls into Program and writes every setting to the registry.
        /// </summary>
        internal void SaveSettings()
        {
            // Program is filled first so that the registry writes below and RunSearch see the same
            // values; only checked engines and formats are kept.
            Program.SearchEngines = clbSearchEngines.CheckedItems.Cast<string>().ToArray();
            Program.OutputFormats = clbOutputFormats.CheckedItems.Cast<string>().ToArray();
            Program.ExportFolder = txtExportFolder.Text;
            Program.DelaySec = (int)nudDelay.Value;
            Program.PageStart = nudPageStart.Value;
            Program.OverorAppend = cboOverorAppend.Text;
            Program.HarvestEnabled = chkHarvest.Checked ? "Yes" : "No";
            Program.HarvestDepth = (int)nudHarvestDepth.Value;
            Program.HarvestMaxLinks = (int)nudHarvestMaxLinks.Value;
            Program.AllowedExtensions = txtAllowedExtensions.Text;
            Program.HeadersEnabled = chkHeaders.Checked ? "Yes" : "No";
            Program.Headers = txtHeaders.Lines;

            // Search terms are written straight from the text box, blank lines included; blanks
            // are dropped only for the run.
            registry.RegWriteStringArray(Program.RegKey, "SearchTerms", txtSearchTerms.Lines);
            registry.RegWriteStringArray(Program.RegKey, "SearchEngines", Program.SearchEngines);
            registry.RegWriteStringArray(Program.RegKey, "OutputFormats", Program.OutputFormats);
            registry.RegWriteStringArray(Program.RegKey, "Headers", Program.Headers);
            registry.RegWriteString(Program.RegKey, "ExportFolder", Program.ExportFolder);
            // Numbers are stored as text and parsed back by LoadSettings.
            registry.RegWriteString(Program.RegKey, "DelaySec", Program.DelaySec.ToString());
            registry.RegWriteString(Program.RegKey, "PageStart", Program.PageStart.ToString());
            registry.RegWriteString(Program.RegKey, "OverorAppend", Program.OverorAppend);
            registry.RegWriteString(Program.RegKey, "HarvestEnabled", Program.HarvestEnabled);
            registry.RegWriteString(Program.RegKey, "HarvestDepth", Program.HarvestDepth.ToString());
            registry.RegWriteString(Program.RegKey, "HarvestMaxLinks", Program.HarvestMaxLinks.ToString());
            registry.RegWriteString(Program.RegKey, "AllowedExtensions", Program.AllowedExtensions);
            registry.RegWriteString(Program.RegKey, "HeadersEnabled", Program.HeadersEnabled);
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // PrepareRun reads the controls, so it runs on the UI thread before the worker starts.
            // Start stays disabled until RunWorkerCompleted, because RunWorkerAsync throws while
            // the worker is busy.
            PrepareRun();
            btnStart.Enabled = false;
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Takes the settings from the controls, creates the folders and, in Overwrite mode, starts
        /// every output file of this run afresh (with its header row when headers are on).
        /// </summary>
        internal void PrepareRun()
        {
            SaveSettings();
            // Whitespace-only lines are dropped, but kept terms are not trimmed, so their spaces
            // stay in queries and file names.
            searchTerms = txtSearchTerms.Lines.Where(term => term.Trim() != "").ToArray();
            // Resets the shared state read by RunSearch and the completion handler; boolContinue
            // must be true or the page loop ends at once.
            Program.boolContinue = true;
            Program.errorList = "";
            Program.numbersFound = "0";
            Program.startTime = DateTime.Now;

            filetask.CreateFolder(Program.ExportFolder);
            foreach (string engine in Program.SearchEngines)
            { filetask.CreateFolder(Program.ExportFolder + "\\" + engine.Replace("http://", "")); }
            // In Append mode nothing is created here, so existing files are left as they are.
            if (Program.OverorAppend == "Overwrite")
            {
                foreach (string format in Program.OutputFormats)
                {
                    filetask.CreateFile(Program.ExportFolder + "\\All." + format.ToLower(), "");
                    foreach (string engine in Program.SearchEngines)
                    {
                        foreach (string term in searchTerms)
                        { filetask.CreateFile(Program.ExportFolder + "\\" + engine.Replace("http://", "") + "\\" + term.Replace("/", "").Replace(@"\", "") + "." + format.ToLower(), ""); }
                    }
                }
            }
        }

        /// <summary>
        /// The search run: every term on every chosen engine, page by page, until the engine's
        /// last page or Stop. One phone list serves the whole run. An unregistered copy fetches
        /// only the first page of each term and engine.
        /// </summary>
        internal void RunSearch()
        {
            // Shared by every term and engine and passed by ref to each query, so numbersFound
            // counts the whole run, not one search.
            List<string> phList = new List<string>();
            WebTasks webtask = new WebTasks();
            Program.ProgressCount = 0;
            // Each term and engine pair is one step of the progress bar: 4 terms and 2 engines
            // give 100 / 8 = 12.5 percent per pair.
            Program.ProgressInterval = 100f / (searchTerms.Length * Program.SearchEngines.Length);

            foreach (string term in searchTerms)
            {
                Program.WorkingBusiness = term;
                foreach (string engine in Program.SearchEngines)
                {
                    Program.SearchEngine = engine;
                    Program.maxPages = startingMaxPages;
                    try
                    {
                        // Pages run from PageStart to maxPages, ending early once Stop clears
                        // boolContinue, which is checked only between pages, after the current
                        // query and delay.
                        for (Program.PageCount = Program.PageStart; Program.PageCount <= Program.maxPages && Program.boolContinue; Program.PageCount++)
                        {
                            // ReportProgress takes an int, so the float count is truncated (12.5
                            // shows as 12); the count of numbers shown is from before this page.
                            backgroundWorker1.ReportProgress((int)Program.ProgressCount, term + " on " + engine + ", page " + Program.PageCount + "; numbers found: " + Program.numbersFound);
                            // Engines are matched by exact URL; an engine not listed here runs its
                            // pages without a query.
                            switch (engine)
                            {
                                case "http://maps.google.com":
                                    webtask.RunQueryGoogle(term, Program.PageCount, ref phList);
                                    break;
                                case "http://www.bing.com":
                                    webtask.RunQueryBing(term, Program.PageCount, ref phList);
                                    break;
                                case "http://www.yellowpages.com":
                                    webtask.RunQueryYellowPages(term, Program.PageCount, ref phList);
                                    break;
                            }
                            Program.numbersFound = phList.Count.ToString();
                            // Waits Program.DelaySec milliseconds, the Delay (ms) box's value,
                            // after each page.
                            Thread.Sleep(Program.DelaySec);
                            // Unregistered, the loop leaves after its first page, the one at
                            // PageStart.
                            if (!Program.registered)
                            { break; }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure ends only this term and engine pair; its message is kept for
                        // the completion handler and the run moves on to the next engine.
                        Program.errorList += term + " on " + engine + ": " + ex.Message + "\r\n";
                    }
                    // Progress advances once per pair, whether the pair finished, failed or was
                    // stopped.
                    Program.ProgressCount += Program.ProgressInterval;
                }
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread; RunSearch reaches the UI only through ReportProgress.
            RunSearch();
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so controls can be set here; UserState carries the status
            // text passed to ReportProgress.
            progressBar1.Value = e.ProgressPercentage;
            lblStatus.Text = (string)e.UserState;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Fills the bar however the run ended and shows the time since PrepareRun set
            // startTime, so 90 seconds shows as 00:01:30.
            progressBar1.Value = progressBar1.Maximum;
            lblStatus.Text = "Finished in " + (DateTime.Now - Program.startTime).ToString(@"hh\:mm\:ss") + "; numbers found: " + Program.numbersFound;
            btnStart.Enabled = true;
            // Errors from all pairs are shown together, once, only if any were collected.
            if (Program.errorList != "")
            { MessageBox.Show(Program.errorList, "Errors"); }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only a request: the worker sees it at its next page check.
            Program.boolContinue = false;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Program.ExitProgram();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saving on every close restores the controls as they were left at the next start.
            SaveSettings();
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            if (Register())
            { MessageBox.Show("Thank you for registering " + Product + "."); }
            else
            { MessageBox.Show("The key was not accepted."); }
        }

        /// <summary>
        /// Asks the licence server about the key and details in the registration boxes. Only an
        /// accepted key registers the copy and is stored, encrypted with the licence's data.
        /// </summary>
        internal bool Register()
        {
            // The licence carries the typed key, the details and the product name.
            OBRARO_License license = new OBRARO_License(txtKey.Text, txtEmail.Text, txtFirst.Text, txtLast.Text, Product);
            // A rejected key, or a web failure that CheckKey turns into false, leaves
            // Program.registered and the stored registration unchanged.
            if (!CheckKey(license))
            { return false; }
            Program.registered = true;
            registry.RegWriteString(Program.RegKey, "Email", license.email);
            registry.RegWriteString(Program.RegKey, "FirstName", license.first);
            registry.RegWriteString(Program.RegKey, "LastName", license.last);
            // CheckRegistration rebuilds the licence from the stored e-mail and names to decrypt
            // this key, so those details are written together with it.
            registry.RegWriteBinary(Program.RegKey, "Key", new Encryptor().Encrypt(license, license.key));
            ShowRegistration();
            return true;
        }

        /// <summary>
        /// Asks the licence server again about a stored registration.
        /// </summary>
        internal void CheckRegistration()
        {
            // With no stored key, Program.registered keeps its current value and only the title is
            // refreshed.
            byte[] storedKey = registry.RegReadBinary(Program.RegKey, "Key");
            if (storedKey != null)
            {
                // The licence is rebuilt with an empty key from the stored details; Decrypt then
                // supplies the key.
                OBRARO_License license = new OBRARO_License("", registry.RegReadString(Program.RegKey, "Email"), registry.RegReadString(Program.RegKey, "FirstName"), registry.RegReadString(Program.RegKey, "LastName"), Product);
                try
                {
                    // A key that fails to decrypt throws CryptographicException, which is ignored
                    // and leaves Program.registered unchanged.
                    license.key = new Encryptor().Decrypt(license, storedKey);
                    Program.registered = CheckKey(license);
                }
                catch (CryptographicException)
                {
                }
            }
            ShowRegistration();
        }

        private bool CheckKey(OBRARO_License license)
        {
            try
            {
                // Any WebException counts as a rejected key; other exceptions pass to the caller.
                return new Web().CheckKey(license);
            }
            catch (WebException)
            {
                return false;
            }
        }

        private void ShowRegistration()
        {
            // The title shows the registration state and is refreshed after load and after each
            // accepted key.
            Text = Program.registered ? Product : Product + " (unregistered: first page of each search only)";
        }
    }
}
