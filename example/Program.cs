// The example host: it stands in for the web server that runs the back office's pages. An HTTP server on
// 127.0.0.1 that keeps sessions by a cookie, builds a context per request, runs one short content page inside
// mpg_seg_nuevo and answers with the page and its cookies, or a 302 to the redirect target. Other paths answer 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Http;
using GeneXus.Http.Client;
using GeneXus.Programs;
using Microsoft.Data.Sqlite;

// The content page: a line of its own, and the page's own event when one is posted.
public class ExamplePage : GXDataArea
{
    public ExamplePage(IGxContext context)
    {
        this.context = context;
    }

    public override void RenderHtmlContent()
    {
        context.WriteHtmlText("<section class=\"content\"><p>Página de ejemplo.</p>");
        if (pageEvent != "")
        {
            context.WriteHtmlText("<p>Evento de la página: " + WebUtility.HtmlEncode(pageEvent) + "</p>");
        }
        context.WriteHtmlText("</section>");
    }

    public override void DispatchEvents() => pageEvent = cgiGet("_EventName");

    String pageEvent = "";
}

public static class Host
{
    public static void ApplySchema(String dbPath)
    {
        using var connection = new SqliteConnection("Data Source=" + dbPath);
        connection.Open();
        using SqliteCommand command = connection.CreateCommand();
        command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql"));
        command.ExecuteNonQuery();
    }

    // Runs the content page inside the master page, for the context of one request.
    public static void Run(GxContext context)
    {
        DataStoreUtil.LoadDataStores(context);
        var master = new mpg_seg_nuevo(context);
        master.setDataArea(new ExamplePage(context));
        master.webExecute();
        context.CloseConnections();
    }

    static void Main(String[] args)
    {
        String port = args.Length > 0 ? args[0] : "8080";
        String db = Environment.GetEnvironmentVariable("BACKEND_DB") ?? "backend.db";
        ApplySchema(db);
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("http://127.0.0.1:" + port + "/ (" + db + ")");
        while (true)
        {
            HttpListenerContext http = listener.GetContext();
            try
            {
                Serve(http.Request, http.Response);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                http.Response.StatusCode = 500;
            }
            http.Response.Close();
        }
    }

    static void Serve(HttpListenerRequest request, HttpListenerResponse response)
    {
        if (request.Url.AbsolutePath != "/")
        {
            response.StatusCode = 404;
            return;
        }
        var cookies = new Dictionary<String, String>();
        foreach (String cookie in (request.Headers["Cookie"] ?? "").Split(';', StringSplitOptions.TrimEntries))
        {
            int equals = cookie.IndexOf('=');
            if (equals > 0)
            {
                cookies[cookie.Substring(0, equals)] = cookie.Substring(equals + 1);
            }
        }
        if (!cookies.TryGetValue("BACKEND_SESSION", out String sessionId) || !Sessions.ContainsKey(sessionId))
        {
            sessionId = Guid.NewGuid().ToString("N");
            Sessions[sessionId] = new GxWebSession();
            response.AppendHeader("Set-Cookie", "BACKEND_SESSION=" + sessionId + "; path=/");
        }
        GxWebSession session = Sessions[sessionId];
        // The module is chosen on other pages of the larger program; here the query chooses it.
        if (request.QueryString["modulo"] != null)
        {
            session.Set("SES_CODIGO_MODULO", request.QueryString["modulo"]);
            session.Set("SES_CODIGO_MODULO_DES", request.QueryString["modulo_des"] ?? "");
        }
        var form = new Dictionary<String, String>();
        if (request.HttpMethod == "POST")
        {
            var fields = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
            foreach (String name in fields.AllKeys)
            {
                form[name ?? ""] = fields[name];
            }
        }
        var context = new GxContext(request.HttpMethod, form, cookies, session);
        Run(context);
        foreach (KeyValuePair<String, String> cookie in context.CookiesSet)
        {
            response.AppendHeader("Set-Cookie", cookie.Key + "=" + cookie.Value + "; path=/");
        }
        if (context.WillRedirect())
        {
            response.Redirect(context.wjLoc);
            return;
        }
        response.ContentType = "text/html; charset=utf-8";
        response.OutputStream.Write(Encoding.UTF8.GetBytes(context.Output.ToString()));
    }

    static readonly Dictionary<String, GxWebSession> Sessions = new Dictionary<String, GxWebSession>();
}
