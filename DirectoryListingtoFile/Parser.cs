/*
 * Turns raw search-result text from three sources into delimited business records and appends each
 * new record to a per-query export file and a combined export file. ParseCompaniesGoogle and
 * ParseCompaniesBing split map data on "icon_id:" markers and read quoted key fields.
 * ParseCompaniesYellowPages splits HTML on result-pin divs and reads span contents. All three pull
 * each field through ParseValue and write a record only when it has a company name and a phone
 * number not already in the caller's phList, which they extend so duplicates are suppressed across
 * repeated calls. Output paths and formats come from Program's static settings, and the Google and
 * YellowPages paths may call WebTasks.FindMore to add email, phone and Facebook columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Web;

namespace Directory_Listing_to_File
{
    /// <summary>
    /// Has no fields; every method works only on its arguments and Program's static settings.
    /// </summary>
    class Parser
    {

        /// <summary>
        /// phList is the caller's running set of phone numbers already exported: it is read to skip
        /// duplicates and appended to after each write. Nothing happens unless the text contains
        /// "laddr:" somewhere.
        /// </summary>
        public void ParseCompaniesGoogle(string strFullText, ref List<string> phList)
        {
            if (strFullText.Contains("laddr:") == true)
            {
                string company = "";
                string street = "";
                string street_nbr = "";
                string city = "";
                string state = "";
                string zip = "";
                string country = "US";
                string phone = "";
                string website = "";
                string laddr = "";
                // Regex.Split gives one chunk per listing; the text before the first marker is
                // also a chunk, and it is dropped later if it lacks a name or phone.
                string[] arrTemp = Regex.Split(strFullText, "icon_id:");
                foreach (string itemtemp in arrTemp)
                {
                    // Every field is reset for each chunk so a value from the previous listing
                    // never carries into one that lacks that key.
                    company = "";
                    street = "";
                    street_nbr = "";
                    city = "";
                    state = "";
                    zip = "";
                    country = "";
                    phone = "";
                    website = "";
                    laddr = "";
                    // Each key is checked with Contains first because ParseValue indexes the piece
                    // after the start marker and would throw if the marker were absent.
                    if (itemtemp.Contains("name:\"") == true)
                    {
                        // Names are HTML-decoded and stripped of quote characters so they cannot
                        // break the quoted output fields.
                        company = HttpUtility.HtmlDecode(ParseValue(itemtemp, "name:\"", "\"")).Replace("\"", "");
                    }
                    if (itemtemp.Contains("sxst:\"") == true)
                    {
                        // Street name and number lose their commas; city, state and zip are kept
                        // as parsed.
                        street = HttpUtility.HtmlDecode(ParseValue(itemtemp, "sxst:\"", "\"")).Replace("\"", "").Replace(",", "");
                    }
                    if (itemtemp.Contains("sxsn:\"") == true)
                    {
                        street_nbr = (ParseValue(itemtemp, "sxsn:\"", "\"")).Replace(",", "");
                    }
                    if (itemtemp.Contains("sxct:\"") == true)
                    {
                        city = ParseValue(itemtemp, "sxct:\"", "\"");
                    }
                    if (itemtemp.Contains("sxpr:\"") == true)
                    {
                        state = ParseValue(itemtemp, "sxpr:\"", "\"");
                    }
                    if (itemtemp.Contains("sxpo:\"") == true)
                    {
                        zip = ParseValue(itemtemp, "sxpo:\"", "\"");
                    }
                    if (itemtemp.Contains("sxcn:\"") == true)
                    {
                        country = ParseValue(itemtemp, "sxcn:\"", "\"");
                    }
                    if (itemtemp.Contains("sxph:\"") == true)
                    {
                        // Phone cleanup, e.g. "+15551234567" loses the plus to give "15551234567",
                        // then the leading 1 is dropped, leaving "5551234567". An empty value
                        // makes Substring(0, 1) throw, and the catch reparses it without the
                        // 1-stripping, so phone stays empty.
                        try
                        {
                            phone = (ParseValue(itemtemp, "sxph:\"", "\"")).Replace("+", "");
                            if (phone.Substring(0, 1) == "1")
                            {
                                phone = phone.Substring(1, phone.Length - 1);
                            }
                        }
                        catch
                        {
                            phone = (ParseValue(itemtemp, "sxph:\"", "\"")).Replace("+", "");
                        }

                    }
                    if (itemtemp.Contains("actual_url:\"") == true)
                    {
                        website = ParseValue(itemtemp, "actual_url:\"", "\"");
                    }
                    if (itemtemp.Contains("laddr:\"") == true)
                    {
                        laddr = ParseValue(itemtemp, "laddr:\"", "\"");
                    }

                    // A listing counts only with a non-empty company and at least two phone
                    // characters; the single & evaluates both sides every time.
                    if (company.Length >= 1 & phone.Length >= 2)
                    {
                        // Exactly ten characters are reformatted, e.g. "5551234567" becomes
                        // "555-123-4567"; any other length is kept as is.
                        if (phone.Length == 10)
                        {
                            phone = phone.Substring(0, 3) + "-" + phone.Substring(3, 3) + "-" + phone.Substring(6, 4);
                        }
                        string emailaddr = "";
                        string phoneNumbers = "";
                        string faceBook = "";
                        // Harvesting runs only for a website containing "http:" and when
                        // HarvestEnabled is exactly "Yes"; otherwise the three extra fields stay
                        // empty but are still written as columns.
                        if (website.Contains("http:") == true && Program.HarvestEnabled == "Yes")
                        {
                            WebTasks webtask = new WebTasks();
                            List<string> urlScrapedList = new List<string>();
                            // FindMore is started at depth 0 with the site as both the starting
                            // and the current URL, and it fills the three ref strings with what it
                            // finds.
                            webtask.FindMore(website, 0, website, ref emailaddr, ref phoneNumbers, ref urlScrapedList, ref faceBook);
                        }
                        // One line of twelve quoted, comma-separated fields: company, street
                        // number plus street, city, state, zip, country, phone, website, laddr,
                        // then the three harvested values.
                        string strFileContents = "\"" + company + "\",\"" + street_nbr + " " + street + "\",\"" + city + "\",\"" + state + "\",\"" + zip + "\",\"" + country + "\",\"" + phone + "\",\"" + website + "\",\"" + laddr + "\",\"" + emailaddr + "\",\"" + phoneNumbers + "\",\"" + faceBook + "\"";
                        // The duplicate check uses the formatted phone, so phList holds formatted
                        // numbers and dedupes across every call that shares the same list.
                        if (strFileContents.Length >= 3 & phList.Contains(phone) == false)
                        {
                            FileTasks filetask = new FileTasks();
                            foreach (string format in Program.OutputFormats)
                            {
                                switch (format)
                                {
                                    case "CSV":
                                        filetask.AppendFile(Program.ExportFolder + "\\" + Program.SearchEngine.Replace("http://", "") + "\\" + Program.WorkingBusiness.Replace("/", "").Replace(@"\", "") + ".csv", strFileContents);
                                        filetask.AppendFile(Program.ExportFolder + "\\All.csv", strFileContents);
                                        break;
                                    case "TSV":
                                        // TSV and PSV turn each "," separator between fields into
                                        // the delimiter; the per-business line keeps the leading
                                        // and trailing quote, while the All-file line drops both
                                        // with Substring(1, Length - 2).
                                        filetask.AppendFile(Program.ExportFolder + "\\" + Program.SearchEngine.Replace("http://", "") + "\\" + Program.WorkingBusiness.Replace("/", "").Replace(@"\", "") + ".tsv", strFileContents.Replace("\",\"", "\t"));
                                        filetask.AppendFile(Program.ExportFolder + "\\All.tsv", strFileContents.Replace("\",\"", "\t").Substring(1, strFileContents.Replace("\",\"", "\t").Length - 2));
                                        break;
                                    case "PSV":
                                        filetask.AppendFile(Program.ExportFolder + "\\" + Program.SearchEngine.Replace("http://", "") + "\\" + Program.WorkingBusiness.Replace("/", "").Replace(@"\", "") + ".psv", strFileContents.Replace("\",\"", "|"));
                                        filetask.AppendFile(Program.ExportFolder + "\\All.psv", strFileContents.Replace("\",\"", "|").Substring(1, strFileContents.Replace("\",\"", "|").Length - 2));
                                        break;
                                    default: break;
                                }
                            }
                            // The phone is recorded only after writing, so a later listing with
                            // the same number in this or any later call is skipped.
                            phList.Add(phone);
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Same flow and keys as ParseCompaniesGoogle, except the company and street are not
        /// HTML-decoded or quote-stripped, no site harvesting is done, and each line has nine
        /// fields ending with laddr.
        /// </summary>
        public void ParseCompaniesBing(string strFullText, ref List<string> phList)
        {
            if (strFullText.Contains("laddr:") == true)
            {
                string company = "";
                string street = "";
                string street_nbr = "";
                string city = "";
                string state = "";
                string zip = "";
                string country = "US";
                string phone = "";
                string website = "";
                string laddr = "";
                string[] arrTemp = Regex.Split(strFullText, "icon_id:");
                foreach (string itemtemp in arrTemp)
                {
                    company = "";
                    street = "";
                    street_nbr = "";
                    city = "";
                    state = "";
                    zip = "";
                    country = "";
                    phone = "";
                    website = "";
                    laddr = "";
                    if (itemtemp.Contains("name:\"") == true)
                    {
                        company = ParseValue(itemtemp, "name:\"", "\"");
                    }
                    if (itemtemp.Contains("sxst:\"") == true)
                    {
                        street = (ParseValue(itemtemp, "sxst:\"", "\"")).Replace(",", "");
                    }
                    if (itemtemp.Contains("sxsn:\"") == true)
                    {
                        street_nbr = (ParseValue(itemtemp, "sxsn:\"", "\"")).Replace(",", "");
                    }
                    if (itemtemp.Contains("sxct:\"") == true)
                    {
                        city = ParseValue(itemtemp, "sxct:\"", "\"");
                    }
                    if (itemtemp.Contains("sxpr:\"") == true)
                    {
                        state = ParseValue(itemtemp, "sxpr:\"", "\"");
                    }
                    if (itemtemp.Contains("sxpo:\"") == true)
                    {
                        zip = ParseValue(itemtemp, "sxpo:\"", "\"");
                    }
                    if (itemtemp.Contains("sxcn:\"") == true)
                    {
                        country = ParseValue(itemtemp, "sxcn:\"", "\"");
                    }
                    if (itemtemp.Contains("sxph:\"") == true)
                    {
                        try
                        {
                            phone = (ParseValue(itemtemp, "sxph:\"", "\"")).Replace("+", "");
                            if (phone.Substring(0, 1) == "1")
                            {
                                phone = phone.Substring(1, phone.Length - 1);
                            }
                        }
                        catch
                        {
                            phone = (ParseValue(itemtemp, "sxph:\"", "\"")).Replace("+", "");
                        }

                    }
                    if (itemtemp.Contains("actual_url:\"") == true)
                    {
                        website = ParseValue(itemtemp, "actual_url:\"", "\"");
                    }
                    if (itemtemp.Contains("laddr:\"") == true)
                    {
                        laddr = ParseValue(itemtemp, "laddr:\"", "\"");
                    }

                    if (company.Length >= 1 & phone.Length >= 2)
                    {
                        if (phone.Length == 10)
                        {
                            phone = phone.Substring(0, 3) + "-" + phone.Substring(3, 3) + "-" + phone.Substring(6, 4);
                        }
                        // Nine fields only, so rows from this method have fewer columns than
                        // Google or YellowPages rows appended to the same All files.
                        string strFileContents = "\"" + company + "\",\"" + street_nbr + " " + street + "\",\"" + city + "\",\"" + state + "\",\"" + zip + "\",\"" + country + "\",\"" + phone + "\",\"" + website + "\",\"" + laddr + "\"";
                        if (strFileContents.Length >= 3 & phList.Contains(phone) == false)
                        {
                            FileTasks filetask = new FileTasks();
                            foreach (string format in Program.OutputFormats)
                            {
                                switch (format)
                                {
                                    case "CSV":
                                        filetask.AppendFile(Program.ExportFolder + "\\" + Program.SearchEngine.Replace("http://", "") + "\\" + Program.WorkingBusiness.Replace("/", "").Replace(@"\", "") + ".csv", strFileContents);
                                        filetask.AppendFile(Program.ExportFolder + "\\All.csv", strFileContents);
                                        break;
                                    case "TSV":
                                        filetask.AppendFile(Program.ExportFolder + "\\" + Program.SearchEngine.Replace("http://", "") + "\\" + Program.WorkingBusiness.Replace("/", "").Replace(@"\", "") + ".tsv", strFileContents.Replace("\",\"", "\t"));
                                        filetask.AppendFile(Program.ExportFolder + "\\All.tsv", strFileContents.Replace("\",\"", "\t").Substring(1, strFileContents.Replace("\",\"", "\t").Length - 2));
                                        break;
                                    case "PSV":
                                        filetask.AppendFile(Program.ExportFolder + "\\" + Program.SearchEngine.Replace("http://", "") + "\\" + Program.WorkingBusiness.Replace("/", "").Replace(@"\", "") + ".psv", strFileContents.Replace("\",\"", "|"));
                                        filetask.AppendFile(Program.ExportFolder + "\\All.psv", strFileContents.Replace("\",\"", "|").Substring(1, strFileContents.Replace("\",\"", "|").Length - 2));
                                        break;
                                    default: break;
                                }
                            }
                            phList.Add(phone);
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Any exception anywhere in the pass is shown in a message box and ends it, so listings
        /// already written stay written and the remaining chunks of this text are not processed.
        /// </summary>
        public void ParseCompaniesYellowPages(string strFullText, ref List<string> phList)
        {
            try
            {
                if (strFullText.Contains("<div class=\"rank pin\">") == true)
                {
                    
                    string company = "";
                    string street = "";
                    string city = "";
                    string state = "";
                    string zip = "";
                    string country = "US";
                    string phone = "";
                    string website = "";
                    string fulladdress = "";
                    // A single FileTasks instance is reused for every listing in this pass.
                    FileTasks filetask = new FileTasks();
                    string[] arrTemp = Regex.Split(strFullText, "<div class=\"rank pin\">");
                    foreach (string itemtemp in arrTemp)
                    {
                        company = "";
                        street = "";
                        city = "";
                        state = "";
                        zip = "";
                        country = "";
                        phone = "";
                        fulladdress = "";
                        website = "";
                        if (itemtemp.Contains("title=\"") == true)
                        {
                            // The first title attribute in the chunk is taken as the company name.
                            company = HttpUtility.HtmlDecode(ParseValue(itemtemp, "title=\"", "\"")).Replace("\"", "");
                        }
                        if (itemtemp.Contains("<span class=\"street-address\">") == true)
                        {
                            // Street text loses quotes, commas and every form of line break, since
                            // the HTML can wrap it across lines.
                            street = HttpUtility.HtmlDecode(ParseValue(itemtemp, "<span class=\"street-address\">", "</span>")).Replace("\"", "").Replace(",", "").Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
                        }
                        if (itemtemp.Contains("<span class=\"city-state\"><span class=\"locality\">") == true)
                        {
                            city = ParseValue(itemtemp, "<span class=\"city-state\"><span class=\"locality\">", "</span>");
                        }
                        if (itemtemp.Contains("<span class=\"region\">") == true)
                        {
                            state = ParseValue(itemtemp, "<span class=\"region\">", "</span>");
                        }
                        if (itemtemp.Contains("<span class=\"postal-code\">") == true)
                        {
                            zip = ParseValue(itemtemp, "<span class=\"postal-code\">", "</span>");
                        }
                        // Country is set to "US" for every chunk, not read from the markup.
                        country = "US";
                        if (itemtemp.Contains("<span class=\"business-phone phone\">") == true)
                        {
                            // Phone example: "(555) 123-4567" drops "(" to give "555) 123-4567",
                            // then ") " becomes "-", giving "555-123-4567". That is twelve
                            // characters, so the ten-digit reformat below does not apply.
                            phone = (ParseValue(itemtemp, "<span class=\"business-phone phone\">", "</span>")).Replace("(", "").Replace(") ", "-").Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
                        }
                        // The marker includes a literal newline between the li and the a tag, so
                        // it matches only markup with exactly that line break.
                        if (itemtemp.Contains("<li class=\"website-feature\">\n<a href=\"") == true)
                        {
                            website = ParseValue(itemtemp, "<li class=\"website-feature\">\n<a href=\"", "\"");
                        }

                        if (itemtemp.Contains("<span class=\"postal-code\">") == true)
                        {
                            // E.g. "Acme, 1 Main St, Springfield, IL 62701"; built only when a
                            // postal-code span exists, and written as the ninth column.
                            fulladdress = company + ", " + street + ", " + city + ", " + state + " " + zip;
                        }

                        if (company.Length >= 1 & phone.Length >= 2)
                        {
                            if (phone.Length == 10)
                            {
                                phone = phone.Substring(0, 3) + "-" + phone.Substring(3, 3) + "-" + phone.Substring(6, 4);
                            }
                            string emailaddr = "";
                            string phoneNumbers = "";
                            string faceBook = "";
                            if (website.Contains("http:") == true && Program.HarvestEnabled == "Yes")
                            {
                                WebTasks webtask = new WebTasks();
                                List<string> urlScrapedList = new List<string>();
                                webtask.FindMore(website, 0, website, ref emailaddr, ref phoneNumbers, ref urlScrapedList, ref faceBook);
                            }
                            string strFileContents = "\"" + company + "\",\"" + street + "\",\"" + city + "\",\"" + state + "\",\"" + zip + "\",\"" + country + "\",\"" + phone + "\",\"" + website + "\",\"" + fulladdress + "\",\"" + emailaddr + "\",\"" + phoneNumbers + "\",\"" + faceBook + "\"";
                            // Stricter than the other methods: needs a city of at least two
                            // characters and a phone containing a hyphen, which after the cleanup
                            // above means a number that was in the bracketed form.
                            if (city.Length >= 2 & phList.Contains(phone) == false & phone.Contains("-") == true)
                            {
                                foreach (string format in Program.OutputFormats)
                                {
                                    switch (format)
                                    {
                                        case "CSV":
                                            filetask.AppendFile(Program.ExportFolder + "\\" + Program.SearchEngine.Replace("http://", "") + "\\" + Program.WorkingBusiness.Replace("/", "").Replace(@"\", "") + ".csv", strFileContents);
                                            filetask.AppendFile(Program.ExportFolder + "\\All.csv", strFileContents);
                                            break;
                                        case "TSV":
                                            filetask.AppendFile(Program.ExportFolder + "\\" + Program.SearchEngine.Replace("http://", "") + "\\" + Program.WorkingBusiness.Replace("/", "").Replace(@"\", "") + ".tsv", strFileContents.Replace("\",\"", "\t"));
                                            filetask.AppendFile(Program.ExportFolder + "\\All.tsv", strFileContents.Replace("\",\"", "\t").Substring(1, strFileContents.Replace("\",\"", "\t").Length - 2));
                                            break;
                                        case "PSV":
                                            filetask.AppendFile(Program.ExportFolder + "\\" + Program.SearchEngine.Replace("http://", "") + "\\" + Program.WorkingBusiness.Replace("/", "").Replace(@"\", "") + ".psv", strFileContents.Replace("\",\"", "|"));
                                            filetask.AppendFile(Program.ExportFolder + "\\All.psv", strFileContents.Replace("\",\"", "|").Substring(1, strFileContents.Replace("\",\"", "|").Length - 2));
                                            break;
                                        default: break;
                                    }
                                }
                                phList.Add(phone);
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Returns the text between the first occurrence of parseValueStart and the next
        /// parseValueStop, e.g. ParseValue("a name:\"Joe\" b", "name:\"", "\"") splits to "Joe\" b"
        /// and then to "Joe". Both markers are regex patterns. A missing start marker makes
        /// arrTemp1[1] throw; a missing stop marker returns everything after the start.
        /// </summary>
        public string ParseValue(string strFullText, string parseValueStart, string parseValueStop)
        {
            string[] arrTemp1 = Regex.Split(strFullText, parseValueStart);
            string[] arrTemp2 = Regex.Split(arrTemp1[1], parseValueStop);
            // Literal "\x26" escapes become "&", and "&amp;" becomes " & " with spaces. This
            // happens before any HtmlDecode done by the caller.
            return arrTemp2[0].Replace("\\x26", "&").Replace("&amp;", " & ");
        }
    }
}
