using System;
using System.IO;
using System.Windows.Forms;

namespace Directory_Listing_to_File
{
    class FileTasks
    {
        public void CreateFile(string strPath, string strText)
        {
            try
            {
                // Stripping happens before the writer opens, so the file actually written may
                // differ from the path the caller passed.
                RemoveInvalidPathChars(ref strPath);
                TextWriter twFlatFile = new StreamWriter(strPath);
                twFlatFile.Close();
                if (Program.HeadersEnabled == "Yes")
                {
                    string strDelimiter = "";
                    // The last three characters of the path, in either case, pick the delimiter, so
                    // the extension must be csv, tsv or psv; any other ending leaves it empty and the
                    // headers run together. A path under three characters makes Substring throw, which
                    // lands in the catch below.
                    switch (strPath.Substring(strPath.Length - 3, 3).ToLower())
                    {
                        case "csv":
                            strDelimiter = ",";
                            break;
                        case "tsv":
                            strDelimiter = "\x9";
                            break;
                        case "psv":
                            strDelimiter = "|";
                            break;
                    }
                    // The header line comes first, with the delimiter between the headers.
                    AppendFile(strPath, string.Join(strDelimiter, Program.Headers));
                }
                if (strText.Length >= 1)
                { AppendFile(strPath, strText); }
            }
            catch
            {
                MessageBox.Show("Error overwriting file " + strPath + "\r\n\r\nPlease close open files and try again.");
                // Clearing boolContinue tells the caller to stop after any failure here.
                Program.boolContinue = false;
            }
        }

        public void AppendFile(string strPath, string strText)
        {
            try
            {
                RemoveInvalidPathChars(ref strPath);
                using (StreamWriter swFlatFile = File.AppendText(strPath))
                { swFlatFile.WriteLine(strText); }
            }
            catch
            {
                MessageBox.Show("Error appending file " + strPath + "\r\n\r\nPlease close open files and try again.");
                Program.boolContinue = false;
            }
        }

        public void CreateFolder(string strPath)
        {
            try
            {
                RemoveInvalidPathChars(ref strPath);
                if (!Directory.Exists(strPath))
                { Directory.CreateDirectory(strPath); }
            }
            catch
            {
                MessageBox.Show("Error creating folder " + strPath + "\r\n\r\nPlease check the path/permissions and try again.");
                Program.boolContinue = false;
            }
        }

        public void RemoveInvalidPathChars(ref string strPath)
        {
            char[] invalidChars = Path.GetInvalidPathChars();
            foreach (char invalidChar in invalidChars)
            { strPath = strPath.Replace(invalidChar.ToString(), ""); }
        }
    }
}
