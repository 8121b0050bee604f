// Stand-in for the web that the program talks to: maps.google.com (Google and Bing runs),
// www.yellowpages.com, each listed business's own web site (harvesting) and the licence server
// licensing.example. The program reaches it through http_proxy, so no URL in the program changes.
// Every answer is computed from the request and businesses.txt; the licence server always refuses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace WebStandIn
{
    public class StandIn
    {
        private readonly List<string[]> businesses;
        private readonly HttpListener listener = new HttpListener();
        private const int Name = 0, Category = 1, Number = 2, Street = 3, City = 4, State = 5, Zip = 6, Phone = 7, Site = 8, Email = 9, Facebook = 10;

        public StandIn(string dataFile)
        {
            businesses = File.ReadAllLines(dataFile).Where(line => line != "" && !line.StartsWith("#")).Select(line => line.Split('|')).ToList();
        }

        static void Main(string[] args)
        {
            new StandIn(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "businesses.txt")).Start(int.Parse(args[0]));
            Console.WriteLine("Web stand-in listening on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port)
        {
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            new Thread(() => { while (true) { Answer(listener.GetContext()); } }) { IsBackground = true }.Start();
        }

        private void Answer(HttpListenerContext context)
        {
            Uri url = context.Request.Url;
            string body = null;
            try
            {
                if (url.Host == "maps.google.com" && url.AbsolutePath == "/maps")
                { body = Maps(context.Request.QueryString["q"], int.Parse(context.Request.QueryString["start"])); }
                else if (url.Host == "www.yellowpages.com")
                { body = YellowPages(url.AbsolutePath.Split('/')[1], context.Request.QueryString["q"], int.Parse(context.Request.QueryString["page"])); }
                else if (url.Host == "licensing.example" && url.AbsolutePath == "/license_check.cshtml")
                { body = "FALSE"; }
                else
                { body = SitePage(url.Host, url.AbsolutePath.Replace("//", "/")); }
            }
            catch (Exception ex)
            {
                Console.WriteLine(url + ": " + ex.Message);
            }
            context.Response.StatusCode = body == null ? 404 : 200;
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? "Not found");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The listings whose category, city or state hold every word of the term, ten a page, in
        /// the escaped JavaScript form of the map search. start is 1 for page 1 and (page*10)-10
        /// after that.
        /// </summary>
        private string Maps(string term, int start)
        {
            string[] words = term.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            List<string[]> found = businesses.Where(b => words.All(w => (b[Category] + " " + b[City] + " " + b[State]).IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
            int page = start == 1 ? 1 : start / 10 + 1;
            StringBuilder body = new StringBuilder("while(1);{results:\"\\x3cb\\x3e11\\x3c/b\\x3e of about \\x3cb\\x3e" + found.Count + "\\x3c/b\\x3e\",markers:[");
            foreach (string[] b in found.Skip(page * 10 - 10).Take(10))
            {
                body.Append("{icon_id:\"A\",name:\"" + b[Name] + "\",sxst:\"" + b[Street] + "\",sxsn:\"" + b[Number] + "\",sxct:\"" + b[City] + "\",sxpr:\"" + b[State] + "\",sxpo:\"" + b[Zip] + "\",sxcn:\"US\"");
                if (b[Phone] != "")
                { body.Append(",sxph:\"+1" + b[Phone] + "\""); }
                if (b[Site] != "")
                { body.Append(",actual_url:\"" + b[Site] + "\""); }
                body.Append(",laddr:\"" + b[Number] + " " + b[Street] + ", " + b[City] + ", " + b[State] + " " + b[Zip] + "\"},");
            }
            return body.Append("]}").ToString();
        }

        /// <summary>
        /// The listings of one category in one location ("Austin-TX"), thirty a page, as HTML.
        /// </summary>
        private string YellowPages(string location, string category, int page)
        {
            List<string[]> found = businesses.Where(b => string.Equals((b[City] + "-" + b[State]).Replace(" ", "-"), location, StringComparison.OrdinalIgnoreCase) && string.Equals(b[Category], category, StringComparison.OrdinalIgnoreCase)).ToList();
            StringBuilder body = new StringBuilder("<html><body>\n<div class=\"result-totals\">Showing <strong>" + (page * 30 - 29) + "-" + Math.Min(page * 30, found.Count) + "</strong> of <strong>" + found.Count + "</strong> results</div>\n");
            foreach (string[] b in found.Skip(page * 30 - 30).Take(30))
            {
                body.Append("<div class=\"rank pin\">\n<h3><a class=\"business-name\" title=\"" + b[Name] + "\" href=\"#\">" + b[Name] + "</a></h3>\n");
                body.Append("<span class=\"street-address\">" + b[Number] + " " + b[Street] + "</span>\n");
                body.Append("<span class=\"city-state\"><span class=\"locality\">" + b[City] + "</span>, <span class=\"region\">" + b[State] + "</span> <span class=\"postal-code\">" + b[Zip] + "</span></span>\n");
                if (b[Phone] != "")
                { body.Append("<span class=\"business-phone phone\">(" + b[Phone].Substring(0, 3) + ") " + b[Phone].Substring(3, 3) + "-" + b[Phone].Substring(6) + "</span>\n"); }
                if (b[Site] != "")
                { body.Append("<ul><li class=\"website-feature\">\n<a href=\"" + b[Site] + "\">Website</a></li></ul>\n"); }
                body.Append("</div>\n");
            }
            return body.Append("</body></html>").ToString();
        }

        /// <summary>
        /// A listed business's own site: a home page with its phone, its Facebook link and a link
        /// to /about, an /about page with a link to /contact, and a /contact page with its e-mail
        /// address.
        /// </summary>
        private string SitePage(string host, string path)
        {
            string[] b = businesses.FirstOrDefault(business => business[Site] != "" && new Uri(business[Site]).Host == host);
            if (b == null || (path != "/" && path != "/about" && path != "/contact"))
            { return null; }
            if (path == "/contact")
            { return "<html><body>\n<h1>Contact " + b[Name] + "</h1>\n" + (b[Email] == "" ? "" : "<p>Write to <a href=\"mailto:" + b[Email] + "\">" + b[Email] + "</a></p>\n") + "</body></html>"; }
            if (path == "/about")
            { return "<html><body>\n<h1>About " + b[Name] + "</h1>\n<p><a href=\"/contact\">Contact us</a></p>\n</body></html>"; }
            string phone = b[Phone] == "" ? "" : "<p class=\"phone\">" + b[Phone].Substring(0, 3) + "-" + b[Phone].Substring(3, 3) + "-" + b[Phone].Substring(6) + "</p>\n";
            return "<html><body>\n<h1>" + b[Name] + "</h1>\n" + phone + "<p><a href=\"/about\">About us</a></p>\n" + (b[Facebook] == "" ? "" : "<p><a href=\"" + b[Facebook] + "\">Facebook</a></p>\n") + "</body></html>";
        }
    }
}
