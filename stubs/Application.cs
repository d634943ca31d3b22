// Stand-in for the generator's web runtime: the context of one request, and the base of procedures.
// The host fills a context from one request (method, form fields, cookies, session) and reads back
// the page (Output), the cookies set (CookiesSet) and the redirect (wjLoc).
using System;
using System.Collections.Generic;
using System.Text;
using GeneXus.Data;
using GeneXus.Http;
using GeneXus.Http.Client;
using GeneXus.Utils;

namespace GeneXus.Application
{
    public interface IGxContext
    {
        short Gx_err { get; set; }
        LocalUtil localUtil { get; }
        HttpAjaxContext httpAjaxContext { get; }
        msglist GX_msglist { get; set; }
        String wjLoc { get; set; }
        short wjLocDisableFrm { get; set; }
        short nUserReturn { get; set; }
        short wbHandled { get; set; }
        short wbGlbDoneStart { get; set; }
        bool OutputEnabled { get; set; }
        bool JsOutputEnabled { get; set; }
        IGxDataStore GetDataStore(String name);
        String cgiGet(String name);
        String GetCookie(String name);
        short SetCookie(String name, String value, String path, DateTime expires, String domain, int secure);
        bool isSpaRequest();
        bool isAjaxRequest();
        bool isPopUpObject();
        void AddJavascriptSource(String src, String urlBuildNumber, bool userDefined, bool isInlined);
        void WriteHtmlText(String text);
        void WriteHtmlTextNl(String text);
        bool WillRedirect();
        String GetRequestMethod();
        String convertURL(String url);
        String GetImagePath(String id, String kbPrefix, String theme);
        String GetTheme();
        void DoAjaxRefresh();
        void SetWrapped(bool wrapped);
        IGxSession GetSession();
        void CloseConnections();
    }

    public class GxContext : IGxContext
    {
        public GxContext() : this("GET", new Dictionary<String, String>(), new Dictionary<String, String>(), new GxWebSession())
        {
        }

        public GxContext(String method, IDictionary<String, String> form, IDictionary<String, String> cookies, IGxSession session)
        {
            this.method = method;
            this.form = form;
            this.cookies = cookies;
            this.session = session;
        }

        public readonly StringBuilder Output = new StringBuilder();
        public readonly Dictionary<String, String> CookiesSet = new Dictionary<String, String>();
        public short Gx_err { get; set; }
        public LocalUtil localUtil { get; } = new LocalUtil();
        public HttpAjaxContext httpAjaxContext { get; } = new HttpAjaxContext();
        public msglist GX_msglist { get; set; } = new msglist();
        public String wjLoc { get; set; } = "";
        public short wjLocDisableFrm { get; set; }
        public short nUserReturn { get; set; }
        public short wbHandled { get; set; }
        public short wbGlbDoneStart { get; set; }
        public bool OutputEnabled { get; set; } = true;
        public bool JsOutputEnabled { get; set; } = true;

        // Both data stores ("Default", "AFPrivado") are one SQLite file: BACKEND_DB, else backend.db.
        public IGxDataStore GetDataStore(String name) => dataStore ??= new GxDataStore(Environment.GetEnvironmentVariable("BACKEND_DB") ?? "backend.db");
        public String cgiGet(String name) => form.TryGetValue(name, out String value) ? value : "";
        public String GetCookie(String name) => cookies.TryGetValue(name, out String value) ? value : "";

        /// <summary>
        /// Here only the name and value are kept for the host to send; path, expiry, domain and
        /// secure are ignored, whereas the GeneXus runtime writes them into the response cookie.
        /// </summary>
        public short SetCookie(String name, String value, String path, DateTime expires, String domain, int secure)
        {
            CookiesSet[name] = value;
            return 0;
        }

        public bool isSpaRequest() => false;
        /// <summary>
        /// Here this is fixed at false, so every request takes the whole-page path; the GeneXus
        /// runtime detects ajax requests from the incoming request.
        /// </summary>
        public bool isAjaxRequest() => false;
        public bool isPopUpObject() => false;

        public void AddJavascriptSource(String src, String urlBuildNumber, bool userDefined, bool isInlined)
        {
            if (JsOutputEnabled && scripts.Add(src))
            {
                WriteHtmlTextNl("<script type=\"text/javascript\" src=\"" + src + urlBuildNumber + "\"></script>");
            }
        }

        public void WriteHtmlText(String text)
        {
            if (OutputEnabled)
            {
                Output.Append(text);
            }
        }

        public void WriteHtmlTextNl(String text) => WriteHtmlText(text + "\n");
        public bool WillRedirect() => !String.IsNullOrEmpty(wjLoc);
        public String GetRequestMethod() => method;
        public String convertURL(String url) => url;
        public String GetImagePath(String id, String kbPrefix, String theme) => "Resources/" + id;
        public String GetTheme() => "Carmine";
        public void DoAjaxRefresh() { } // the ajax path is not rebuilt: events arrive as whole-page posts
        public void SetWrapped(bool wrapped) { } // the page is always written to Output, wrapped or not
        public IGxSession GetSession() => session;

        public void CloseConnections()
        {
            dataStore?.Close();
        }

        readonly String method;
        readonly IDictionary<String, String> form;
        readonly IDictionary<String, String> cookies;
        readonly IGxSession session;
        readonly HashSet<String> scripts = new HashSet<String>();
        IGxDataStore dataStore;
    }

    public abstract class GXProcedure
    {
        public abstract void initialize();
        protected IGxContext context;
        protected bool IsMain;
    }
}
