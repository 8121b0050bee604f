/*
 * Starts the Windows Forms application and holds its settings and run state as public static
 * fields that other classes, such as Parser, read and change directly.
 */
using System;
using System.Windows.Forms;
using System.Web;

namespace Directory_Listing_to_File
{
    static class Program
    {
        public static bool boolContinue;
        public static string errorList = "";
        public static DateTime startTime;
        public static float ProgressCount;
        public static float ProgressInterval;
        public static DateTime lastTime;
        /// <summary>
        /// Export root; Parser writes per-engine subfolders and the All files beneath it.
        /// </summary>
        public static string ExportFolder = "C:\\Temp";
        public static string WorkingBusiness = "";
        public static decimal PageCount = 0;
        public static string RegKey;
        public static string OverorAppend = "Append";
        public static int DelaySec = 3000;
        public static int maxPages = 10;
        public static decimal PageStart = 1;
        public static string SearchEngine = "";
        public static string[] SearchEngines;
        /// <summary>
        /// Parser acts only on "CSV", "TSV" and "PSV" entries and ignores any others.
        /// </summary>
        public static string[] OutputFormats;
        public static string numbersFound = "";
        public static bool registered = false;
        public static int HarvestDepth;
        /// <summary>
        /// Parser compares this with the exact string "Yes" to turn site harvesting on.
        /// </summary>
        public static string HarvestEnabled;
        public static int HarvestMaxLinks;
        public static string AllowedExtensions = "*";
        public static string[] Headers;
        public static string HeadersEnabled;

        

        /// <summary>
        /// The main entry point for the application.
        /// </summary>

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks until the main form's message loop ends.
            Application.Run(new Form1());
        }

        public static void ExitProgram()
        {
            Application.Exit();
        }

    }
}
