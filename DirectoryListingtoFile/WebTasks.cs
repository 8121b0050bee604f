/*
 * Fetches one page of search results from a map search service or a business directory, reads the
 * total result count from it to set Program.maxPages, and hands the page text to Parser to fill a
 * list that the caller owns. FindMore then crawls a site recursively from a start URL, cutting
 * each page at ">" and collecting phone numbers, mailto addresses, a Facebook link and followed
 * links into strings and a list passed by ref, so every level of recursion writes to the same
 * accumulators. Program.boolContinue, HarvestDepth and HarvestMaxLinks bound the crawl, and
 * CheckFile filters links by extension against Program.AllowedExtensions. The query methods and
 * FindMore catch their errors and show them in message boxes instead of throwing, and GetPage
 * returns the exception message as the page text when a fetch fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Security;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace Directory_Listing_to_File
{
    class WebTasks
    {
        /// <summary>
        /// Raised through OnProgressChanged, with the progress value as the ProgressPercentage of
        /// the event args and null user state.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Protected and virtual, so a derived class can change how progress is reported.
        /// </summary>
        protected virtual void OnProgressChanged(int progress)
        {
            // Invoke the event if it's not null
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(progress, null));
        }

        /// <summary>
        /// Fetches one result page for strQuery and updates Program.maxPages when the total count
        /// text is present. It then has Parser.ParseCompaniesGoogle add results through phList. Any
        /// failure, including one inside the parser, is caught and shown, and phList keeps whatever
        /// was added before the failure.
        /// </summary>
        public void RunQueryGoogle(string strQuery, decimal PageCount, ref List<string> phList)
        {
            decimal intStart = 1;

            try
            {

                // Converts the page number to a result offset: page 1 gives 1, page 2 gives
                // 2*10-10 = 10, and page 3 gives 20.
                intStart = (PageCount == 1) ? 1 : (PageCount * 10) - 10;

                string HTMLContent = "";
                // The query is escaped with Uri.EscapeDataString so that spaces or "&" in it
                // cannot break the parameter list. Only q and start change between calls.
                string parameters = "f=q&source=s_q&output=js&hl=en&geocode=&abauth=&authuser=0&q=" + Uri.EscapeDataString(strQuery) + "&aq=&vps=2&ei=&jsv=&sll=&sspn=&start=" + intStart.ToString() + "&vpsrc=0";
                string URLToCall = "http://maps.google.com/maps?" + parameters;

                // Each call gets a new cookie container, so no cookies carry over from one page
                // request to the next.
                CookieContainer cookies = new CookieContainer();
                HttpWebRequest httpWRequest = (HttpWebRequest)WebRequest.Create(URLToCall);
                httpWRequest.CookieContainer = cookies;
                httpWRequest.ContentType = "application/x-www-form-urlencoded";
                httpWRequest.AllowAutoRedirect = true;//error 302
                httpWRequest.Method = "GET";
                


                // GetResponse throws a WebException on an error status such as 503, which sends
                // control to the catch below before any parsing happens.
                HttpWebResponse response = (HttpWebResponse)httpWRequest.GetResponse();
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                {
                    HTMLContent = streamReader.ReadToEnd();

                }


                // The marker is matched literally, backslash escapes included, as it appears in
                // the response text. The total result count follows it directly.
                if (HTMLContent.Contains("\\x3cb\\x3e11\\x3c/b\\x3e of about \\x3cb\\x3e"))
                {
                    // Element 1 is the text after the first occurrence of the marker, so it starts
                    // with the total.
                    var pageResults = Regex.Split(HTMLContent, Regex.Escape("\\x3cb\\x3e11\\x3c/b\\x3e of about \\x3cb\\x3e"));

                    // Cutting at the next backslash isolates the number, which ends where the next
                    // escape begins.
                    var pageNumbers = Regex.Split(pageResults[1], Regex.Escape("\\"));

                    // If the text does not parse, floResults is 0, so the division below gives 0
                    // and maxPages becomes 0.
                    Single.TryParse(pageNumbers[0], out Single floResults);

                    // The page count is the total divided by 10 results per page and rounded up, so
                    // 231 results gives 23.1, which becomes 24 pages.
                    int.TryParse(Math.Ceiling(floResults / 10).ToString(), out Program.maxPages);


                }

                // The parser runs even when no total was found, so results are still collected
                // from a page that lacks the count text.
                Parser parser = new Parser();
                parser.ParseCompaniesGoogle(HTMLContent, ref phList);
            }
            catch (Exception e)
            {
                // Both branches show the server message together with the exception text.
                if (e.Message.Contains("503"))
                {
                    MessageBox.Show("Server is unresponsive.  This could be due to too many requests.\r\nError Text: " + e.Message + "\r\nYou may need to wait a day to attempt processing again.\r\nKeeping pages below 15, and 2 seconds between requests, appears to not exceed the max values.");
                }
                else
                {
                    MessageBox.Show("Server is unresponsive.  This could be due to too many requests.\r\nError Text: " + e.Message + "\r\nYou may need to wait a day to attempt processing again.\r\nKeeping pages below 15, and 2 seconds between requests, appears to not exceed the max values.");
                }
            }

        }

        /// <summary>
        /// strQuery must contain " Near " (case-sensitive) between the category and the location,
        /// for example "Plumbers Near Austin, TX". Without it, querySplitter[1] throws before the
        /// try block starts, so that exception reaches the caller instead of a message box.
        /// </summary>
        public void RunQueryYellowPages(string strQuery, decimal PageCount,ref List<string> phList)
        {

            string[] querySplitter = Regex.Split(strQuery, " Near ");
            string category = querySplitter[0];
            string location = querySplitter[1];

            try
            {


                string HTMLContent = "";
                // The location is written into the URL in two forms. In the path, commas are
                // dropped and spaces become dashes, so "Austin, TX" becomes "Austin-TX". In the g
                // parameter, commas become %2C and spaces become "+", giving "Austin%2C+TX".
                // PageCount is sent directly as the page number, with no offset arithmetic.
                string URLToCall = "http://www.yellowpages.com/" + location.Replace(",", "").Replace(" ", "-") + "/" + Uri.EscapeDataString(category) +"?g=" + location.Replace(",", "%2C").Replace(" ", "+") + "&q=" + Uri.EscapeDataString(category) + "&page=" + PageCount;

                CookieContainer cookies = new CookieContainer();
                HttpWebRequest httpWRequest = (HttpWebRequest)WebRequest.Create(URLToCall);
                httpWRequest.CookieContainer = cookies;
                httpWRequest.ContentType = "application/x-www-form-urlencoded";
                httpWRequest.AllowAutoRedirect = true;
                httpWRequest.Method = "GET";

              


                HttpWebResponse response = (HttpWebResponse)httpWRequest.GetResponse();
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                {
                    HTMLContent = streamReader.ReadToEnd();

                }


                // The page count is updated only when the result-totals block is present.
                // Otherwise Program.maxPages keeps its earlier value.
                if (HTMLContent.Contains("<div class=\"result-totals\""))
                {
                    var pageResults = Regex.Split(HTMLContent, Regex.Escape("<div class=\"result-totals\""));

                    // The total is taken from the second <strong> element after the result-totals
                    // div. A page laid out differently lands in the catch below.
                    var pageNumbers = Regex.Split(pageResults[1], Regex.Escape("<strong>"));

                    // Cutting the text at "</strong>" leaves only the number that sits inside that
                    // element.
                    var pageNumberAmt = Regex.Split(pageNumbers[2], Regex.Escape("</strong>"));

                    // Text that does not parse leaves floResults at 0, which sets maxPages to 0 on
                    // the next line.
                    Single.TryParse(pageNumberAmt[0], out Single floResults);

                    // This site shows 30 results per page, so 95 results gives 3.17, which rounds
                    // up to 4 pages.
                    int.TryParse(Math.Ceiling(floResults / 30).ToString(), out Program.maxPages);


                }

                // Runs whether or not a total was found, and hands the full page text to the
                // directory parser.
                Parser parser = new Parser();
                parser.ParseCompaniesYellowPages(HTMLContent, ref phList);
            }
            catch (Exception e)
            {
                if (e.Message.Contains("503"))
                {
                    MessageBox.Show("Server is unresponsive.  This could be due to too many requests.\r\nError Text: " + e.Message + "\r\nYou may need to wait a day to attempt processing again.\r\nKeeping pages below 15, and 2 seconds between requests, appears to not exceed the max values.");
                }
                else
                {
                    MessageBox.Show("http://www.yellowpages.com is unresponsive.  This could be due to too many requests or an error at yellowpages.com.\r\nError Text: " + e.Message + "\r\nYou may need to wait a day to attempt processing again.\r\nKeeping pages below 15, and 2 seconds between requests, appears to not exceed the max values.");
                }
            }

        }

        /// <summary>
        /// Requests the same map search URL as RunQueryGoogle, with the same page offset and the
        /// same total parsing, but passes the text to Parser.ParseCompaniesBing. On an error other
        /// than 503, only the exception message is shown.
        /// </summary>
        public void RunQueryBing(string strQuery, decimal PageCount, ref List<string> phList)
        {
            decimal intStart = 1;

            try
            {

                intStart = (PageCount == 1) ? 1 : (PageCount * 10) - 10;

                string HTMLContent = "";
                string parameters = "f=q&source=s_q&output=js&hl=en&geocode=&abauth=&authuser=0&q=" + Uri.EscapeDataString(strQuery) + "&aq=&vps=2&ei=&jsv=&sll=&sspn=&start=" + intStart.ToString() + "&vpsrc=0";
                string URLToCall = "http://maps.google.com/maps?" + parameters;

                CookieContainer cookies = new CookieContainer();
                HttpWebRequest httpWRequest = (HttpWebRequest)WebRequest.Create(URLToCall);
                httpWRequest.CookieContainer = cookies;
                httpWRequest.ContentType = "application/x-www-form-urlencoded";
                httpWRequest.AllowAutoRedirect = true;
                httpWRequest.Method = "GET";

                HttpWebResponse response = (HttpWebResponse)httpWRequest.GetResponse();
                using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                {
                    HTMLContent = streamReader.ReadToEnd();

                }


                if (HTMLContent.Contains("\\x3cb\\x3e11\\x3c/b\\x3e of about \\x3cb\\x3e"))
                {
                    var pageResults = Regex.Split(HTMLContent, Regex.Escape("\\x3cb\\x3e11\\x3c/b\\x3e of about \\x3cb\\x3e"));

                    var pageNumbers = Regex.Split(pageResults[1], Regex.Escape("\\"));

                    Single.TryParse(pageNumbers[0], out Single floResults);

                    int.TryParse(Math.Ceiling(floResults / 10).ToString(), out Program.maxPages);


                }

                Parser parser = new Parser();
                parser.ParseCompaniesBing(HTMLContent, ref phList);
            }
            catch (Exception e)
            {
                if (e.Message.Contains("503"))
                {
                    MessageBox.Show("Server is unresponsive.  This could be due to too many requests.\r\nError Text: " + e.Message + "\r\nYou may need to wait a day to attempt processing again.\r\nKeeping pages below 15 appears to not exceed the max values.");
                }
                else {
                    MessageBox.Show(e.Message);
                }
            }

        }

        /// <summary>
        /// Crawls url and, through recursion, every qualifying link found on it, each time with
        /// depth + 1. All calls share addresses (semicolon-separated), phoneNumbers
        /// (space-separated), faceBook and links through ref. The links list acts both as the set
        /// of visited links and as the counter checked against HarvestMaxLinks.
        /// </summary>
        public void FindMore(string url, int depth, string baseURL, ref string addresses, ref string phoneNumbers, ref List<string> links, ref string faceBook)
        {

            try
            {

                // Checked once on entry to each call, so clearing the flag stops further pages
                // from being fetched. The loop already running for the current page still
                // finishes.
                if (Program.boolContinue == true)
                {
                    // Each chunk holds the text after one ">" up to the next one, so visible text
                    // and the attributes of the tag that follows land in the same chunk. A failed
                    // fetch yields the error message, which is scanned the same way.
                    string[] hrefs = Regex.Split(GetPage(url), ">");

                    foreach (string strBrokenDown in hrefs)
                    {
                        string combinedCrap = strBrokenDown;

                        //***PHONE NUMBERS***
                        if (combinedCrap.Contains("-") & combinedCrap.Length >= 11)
                        {


                            int intIndexOfDash;

                            // Only the first dash in the chunk is considered, so a chunk holding
                            // two numbers yields at most one.
                            intIndexOfDash = combinedCrap.IndexOf("-", StringComparison.CurrentCulture);//find first dash

                            // The padding lets the offset checks and the 24-character window below
                            // read past either end of a short chunk, so a number right after a tag
                            // counts. The padding holds no digits, so it adds nothing to the number.
                            combinedCrap = "BlahBlahBl" + combinedCrap + "BlahBlahBlahBlahBlahBlahBlahBlah";//if -x... throws out of bounds, add extra so it doesn't
                            // Shifts the index by the 10 characters of front padding so that it
                            // points at the same dash in the padded string.
                            intIndexOfDash += 10;

                            // A second dash or a ")" at a fixed offset from the first dash must be
                            // present, which rejects dashes in ordinary text.
                            if (intIndexOfDash - 10 > 0 & intIndexOfDash + 18 < combinedCrap.Length && (combinedCrap.Substring(intIndexOfDash - 4, 1) == "-" || combinedCrap.Substring(intIndexOfDash + 4, 1) == "-" || combinedCrap.Substring(intIndexOfDash - 5, 1) == ")" || combinedCrap.Substring(intIndexOfDash - 4, 1) == ")"))
                            {

                                // Takes 10 characters before the dash and 14 from it onward. For
                                // the chunk "555-123-4567", the dash sits at 13 after padding, so
                                // the window runs "hBlahBl555-123-4567BlahB". The dash check above
                                // requires the dash to be past the first character of the original
                                // chunk.
                                String strCleanedUpPhoneNumber = combinedCrap.Substring(intIndexOfDash - 10, 24);

                                // Keeps only the digits. Any digits from neighbouring text inside
                                // the window are counted too, which changes the length and can
                                // make the number fall to the default case.
                                String PhoneNumDigits = new String(strCleanedUpPhoneNumber.ToCharArray().Where(c => Char.IsDigit(c)).ToArray());

                                // Only 7, 10 or 11 digits are accepted, and each is formatted with
                                // dashes. "5551234567" becomes "555-123-4567 ", and "18005550199"
                                // becomes "1-800-555-0199 ". Any other count is dropped.
                                switch (PhoneNumDigits.Length)
                                {
                                    case 7:
                                        // Duplicates are found by searching for the formatted
                                        // number, including its trailing space, inside the
                                        // accumulated string.
                                        if (!phoneNumbers.Contains(PhoneNumDigits.Substring(0, 3) + "-" + PhoneNumDigits.Substring(3, 4) + " "))
                                        {
                                            phoneNumbers += PhoneNumDigits.Substring(0, 3) + "-" + PhoneNumDigits.Substring(3, 4) + " ";
                                        }
                                        break;
                                    case 10:
                                        if (!phoneNumbers.Contains(PhoneNumDigits.Substring(0, 3) + "-" + PhoneNumDigits.Substring(3, 3) + "-" + PhoneNumDigits.Substring(6, 4) + " "))
                                        {
                                            phoneNumbers += PhoneNumDigits.Substring(0, 3) + "-" + PhoneNumDigits.Substring(3, 3) + "-" + PhoneNumDigits.Substring(6, 4) + " ";
                                        }
                                        break;
                                    case 11:
                                        if (!phoneNumbers.Contains(PhoneNumDigits.Substring(0, 1) + "-" + PhoneNumDigits.Substring(1, 3) + "-" + PhoneNumDigits.Substring(4, 3) + "-" + PhoneNumDigits.Substring(7, 4) + " "))
                                        {
                                            phoneNumbers += PhoneNumDigits.Substring(0, 1) + "-" + PhoneNumDigits.Substring(1, 3) + "-" + PhoneNumDigits.Substring(4, 3) + "-" + PhoneNumDigits.Substring(7, 4) + " ";
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        //***END PHONE NUMBERS***

                        //***EMAIL && URLS***

                        if (combinedCrap.Contains("href="))
                        {
                            // Each piece after "href=" is examined. The link is taken as the text
                            // after the first double quote, up to the next one if there is one.
                            string[] mailHrefs = Regex.Split(combinedCrap, "href=");

                            foreach (string c in mailHrefs)
                            {
                                if (c.Contains("\""))
                                {
                                    var hrefsPlus = Regex.Split(c, "\"");

                                    string hrefText = hrefsPlus[1];

                                    // A new link is handled only while links.Count is at most
                                    // HarvestMaxLinks. The single & evaluates both tests.
                                    if (!links.Contains(hrefText) & links.Count <= Program.HarvestMaxLinks)
                                    {
                                        // hrefType returns the text before the first colon, which
                                        // is upper-cased here for matching. "tel:" links are
                                        // ignored, and links without a colon fall through to the
                                        // default case.
                                        switch (hrefType(hrefText).ToUpper())
                                        {
                                            case "TEL":
                                                break;

                                            case "HTTP":
                                                // faceBook is overwritten each time, so it ends up
                                                // holding the last matching link found across the
                                                // whole crawl.
                                                if (hrefText.Contains("http://www.facebook.com"))
                                                {
                                                    faceBook = hrefText;
                                                }
                                                if (depth <= Program.HarvestDepth & CheckFile(hrefText) && hrefText.Length > baseURL.Length && hrefText.Contains(baseURL.Replace("http://", "")))
                                                {
                                                    links.Add(hrefText);
                                                    FindMore(hrefText, depth + 1, baseURL, ref addresses, ref phoneNumbers, ref links, ref faceBook);
                                                }
                                                break;
                                            case "HTTPS":
                                                if (hrefText.Contains("https://www.facebook.com"))
                                                {
                                                    faceBook = hrefText;
                                                }
                                                if (depth <= Program.HarvestDepth & CheckFile(hrefText) && hrefText.Length > baseURL.Length && hrefText.Contains(baseURL.Replace("https://", "")))
                                                {
                                                    links.Add(hrefText);
                                                    FindMore(hrefText, depth + 1, baseURL, ref addresses, ref phoneNumbers, ref links, ref faceBook);
                                                }
                                                break;
                                            case "MAILTO":
                                                // Addresses containing "&" or lacking "@" are
                                                // skipped. Duplicates are found by substring search
                                                // in the semicolon-separated string.
                                                if (!addresses.Contains(getEmail(hrefText)) & !hrefText.Contains("&") & hrefText.Contains("@"))
                                                {
                                                    addresses = addresses + getEmail(hrefText) + ";";
                                                }
                                                break;
                                            default:
                                                // A relative link is stored both as written and as
                                                // an absolute URL. Which form is stored depends on
                                                // whether it starts with "/", for example "/contact"
                                                // becomes baseURL + "/contact"; any other is taken
                                                // from the current page's folder. Like absolute
                                                // links, it is followed only up to HarvestDepth.
                                                if (depth <= Program.HarvestDepth & !hrefText.Contains("http:") & !hrefText.Contains("mailto") & !hrefText.Contains("#") & hrefText.Length > 2 & CheckFile(hrefText))
                                                {
                                                    // The raw relative text is stored as well, so the
                                                    // same href met on another page fails the
                                                    // links.Contains check and is not crawled again.
                                                    links.Add(hrefText);
                                                    if (hrefText.Substring(0, 1) == "/")
                                                    {
                                                        links.Add(baseURL + hrefText);
                                                        FindMore(baseURL + hrefText, depth + 1, baseURL, ref addresses, ref phoneNumbers, ref links, ref faceBook);
                                                    }
                                                    else
                                                    {
                                                        links.Add(new Uri(new Uri(url), hrefText).AbsoluteUri);
                                                        FindMore(new Uri(new Uri(url), hrefText).AbsoluteUri, depth + 1, baseURL, ref addresses, ref phoneNumbers, ref links, ref faceBook);
                                                    }

                                                }
                                                break;
                                        }



                                    }
                                }
                            }



                        }
                        //***END EMAIL && URLS**
                    }

                }
            }
            catch (Exception e)
            {
                // Only this level of the crawl stops. Everything already added to the ref
                // arguments stays in place for the caller.
                MessageBox.Show("Error Harvesting.\r\n\r\n" + e.Message + "\r\n" + e);
            }

        }

        public string hrefType(string href)
        {
            if (href.Contains(":"))
            {
                String[] arry = Regex.Split(href, ":");

                return arry[0];
            }
            else
            {
                return "";
            }
        }

        public string getEmail(string mailto)
        {
            if (mailto.Contains(":"))
            {
                String[] arry = Regex.Split(mailto, ":");

                return arry[1];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Fetches url with a fixed User-Agent and Accept header and follows redirects. Any failure
        /// returns the exception message instead of page text, so callers never see an exception
        /// from this method.
        /// </summary>
        public string GetPage(string url)
        {
            string HTMLContent = "";
            try {
                HttpWebRequest httpWRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWRequest.CookieContainer = new CookieContainer();
                httpWRequest.ContentType = "application/x-www-form-urlencoded";
                httpWRequest.UserAgent = "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.1; WOW64; Trident/6.0)";
                httpWRequest.Accept = "*/*";
                httpWRequest.AllowAutoRedirect = true;//error 302
                httpWRequest.Method = "GET";
                                                               
                HttpWebResponse responseWeb = (HttpWebResponse)httpWRequest.GetResponse();
                using (StreamReader streamReader = new StreamReader(responseWeb.GetResponseStream()))
                {
                    HTMLContent = streamReader.ReadToEnd();

                }
            }
            catch (Exception ex)
            {
                HTMLContent = ex.Message;
            }

            return HTMLContent;
        }

        /// <summary>
        /// Decides whether a link may be crawled based on the text after its last dot. Links
        /// without a dot, and any error such as a null url, return true.
        /// </summary>
        public bool CheckFile(string url)
        {
            bool boolOK = false;
            try
            {
                if (url.Contains("."))
                {
                    string fileExtension = "";
                    var urlExtension = Regex.Split(url, Regex.Escape("."));

                    foreach (var c in urlExtension)
                    {
                        fileExtension = c;
                    }

                    // A segment of 2 to 5 characters without a "/" is treated as an extension.
                    // Anything else is allowed, so "site.com/" yields "com/" and passes.
                    if (fileExtension.Length >= 2 & fileExtension.Length <= 5 & !fileExtension.Contains("/"))
                    {

                        // Wrapping the extension in pipes needs AllowedExtensions to be a
                        // pipe-delimited list with pipes at both ends, and keeps "htm" from
                        // matching inside "|html|".
                        if (Program.AllowedExtensions.Contains("|" + fileExtension.ToLower() + "|"))
                        {
                            boolOK = true;
                        }
                        else
                        {
                            boolOK = false;
                        }
                    }
                    else
                    {
                        boolOK = true;
                    }
                }
                else
                {
                    boolOK = true;
                }
            }
            catch { boolOK = true; }

            return boolOK;
        }
    }
}
