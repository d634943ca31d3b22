/*
 * Drives generated pages and procedures end to end. A static constructor seeds one temporary
 * SQLite file. Each test then either sends a whole request through Host.Run or calls a procedure
 * directly on a bare GxContext, and checks the HTML the context collected, its redirect target,
 * the cookies it set and the session. Session, Request and Page build the inputs, and Field reads
 * hidden inputs back out of a page so that a later post can echo them. All tests share the one
 * seeded file, and parallel runs are switched off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Encryption;
using GeneXus.Http.Client;
using GeneXus.Programs;
using Microsoft.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each request runs as the example host joins it: a context built from the request, the example's
// content page inside mpg_seg_nuevo, on a temporary SQLite file laid out by src/schema.sql.
public class BackendTests
{
    static readonly String Db = Path.Combine(Path.GetTempPath(), "backend-tests-" + Guid.NewGuid().ToString("N") + ".db");
    const String FixedKey = "3F7A1C9E5B2D8046A1E3C5B7D9F02468"; // prc_seg_desencripta_fija's key

    /// <summary>
    /// Runs once, before the first test, so every test sees the same rows. RECURSO rows are code,
    /// name, parent code and page. AC000000000 is a top entry with two children, and AC010000000
    /// has no page but a child of its own. RH000000000 heads a separate tree. Only U002 has a
    /// ConfiguracionCalendario row.
    /// </summary>
    static BackendTests()
    {
        Environment.SetEnvironmentVariable("BACKEND_DB", Db);
        Host.ApplySchema(Db);
        Exec("INSERT INTO USUARIO VALUES (@p0, @p1, @p2, @p3)", "U001", "jperez", "secreto", "Juan Pérez");
        Exec("INSERT INTO USUARIO VALUES (@p0, @p1, @p2, @p3)", "U002", "mlopez", "clave2", "María López");
        Exec("INSERT INTO RECURSO VALUES (@p0, @p1, @p2, @p3)", "AC000000000", "Académico", "", "");
        Exec("INSERT INTO RECURSO VALUES (@p0, @p1, @p2, @p3)", "AC010000000", "Matrículas", "AC000000000", "");
        Exec("INSERT INTO RECURSO VALUES (@p0, @p1, @p2, @p3)", "AC010100000", "Nueva matrícula", "AC010000000", "wbp_matricula.aspx");
        Exec("INSERT INTO RECURSO VALUES (@p0, @p1, @p2, @p3)", "AC020000000", "Calendario", "AC000000000", "wbp_calendario.aspx");
        Exec("INSERT INTO RECURSO VALUES (@p0, @p1, @p2, @p3)", "RH000000000", "Personal", "", "");
        Exec("INSERT INTO RECURSO VALUES (@p0, @p1, @p2, @p3)", "RH010000000", "Planillas", "RH000000000", "wbp_planilla.aspx");
        Exec("INSERT INTO ConfiguracionCalendario VALUES (@p0, @p1)", "U002", "lunes a viernes");
    }

    static void Exec(String sql, params String[] values)
    {
        using var connection = new SqliteConnection("Data Source=" + Db);
        connection.Open();
        using SqliteCommand command = connection.CreateCommand();
        command.CommandText = sql;
        for (int i = 0; i < values.Length; i++)
        {
            command.Parameters.AddWithValue("@p" + i, values[i]);
        }
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Returns null when no row matches or the value is not a string.
    /// </summary>
    static String Scalar(String sql, String value)
    {
        using var connection = new SqliteConnection("Data Source=" + Db);
        connection.Open();
        using SqliteCommand command = connection.CreateCommand();
        command.CommandText = sql;
        command.Parameters.AddWithValue("@p0", value);
        return command.ExecuteScalar() as String;
    }

    /// <summary>
    /// Empty arguments are left out rather than stored, so a session built without a module has no
    /// module keys at all.
    /// </summary>
    static GxWebSession Session(String user, String name, String module = "", String moduleDes = "")
    {
        var session = new GxWebSession();
        foreach (var (key, value) in new[] { ("SES_CODIGO_USUARIO", user), ("SES_NOMBRE_USUARIO", name), ("SES_CODIGO_MODULO", module), ("SES_CODIGO_MODULO_DES", moduleDes) })
        {
            if (value != "")
            {
                session.Set(key, value);
            }
        }
        return session;
    }

    /// <summary>
    /// No form means a GET with no fields, and any form means a POST. The context is returned whole
    /// so tests can read its wjLoc and the cookies it set, not just the output.
    /// </summary>
    static GxContext Request(IGxSession session, Dictionary<String, String> form = null, Dictionary<String, String> cookies = null)
    {
        var context = new GxContext(form == null ? "GET" : "POST", form ?? new Dictionary<String, String>(), cookies ?? new Dictionary<String, String>(), session);
        Host.Run(context);
        return context;
    }

    /// <summary>
    /// A redirect fails the test here, before the caller looks at the output, which a redirect
    /// leaves empty.
    /// </summary>
    static String Page(IGxSession session, Dictionary<String, String> form = null)
    {
        GxContext context = Request(session, form);
        Assert.False(context.WillRedirect());
        return context.Output.ToString();
    }

    /// <summary>
    /// Matches the exact attribute order that gx_hidden_field writes (name, id, value) and returns
    /// the value still HTML-encoded. A field missing from the page gives "", because a failed
    /// match's group is empty.
    /// </summary>
    static String Field(String page, String name) => Regex.Match(page, "name=\"" + name + "\" id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value;

    [Fact]
    public void PageInTheLayout()
    {
        GxContext context = Request(Session("U001", "Juan Pérez", "AC000000000", "Académico"));
        String page = context.Output.ToString();
        String head = page.Substring(0, page.IndexOf("</head>"));
        Assert.StartsWith("<!DOCTYPE html>", page);
        Assert.Contains("<meta name=\"viewport\" content=\"width=device-width, initial-scale=1, maximum-scale=1, user-scalable=no\" />", head);
        Assert.Contains("<meta http-equiv=\"X-UA-Compatible\" content=\"IE=10\" />", head);
        Assert.Contains("<link rel=\"shortcut icon\"", head);
        Assert.Equal(15, Regex.Matches(head, "<link href=\"static/[^\"]*\" rel=\"stylesheet\"").Count);
        Assert.Contains("static/dist/css/tema/MenuGreenBlack.css", head);
        Assert.Contains("scaMessage/resources/css/nifty-component.css", head);
        Assert.Contains("<script type=\"text/javascript\" src=\"static/dist/bootstrap.min.js", head);
        // From <form up to, but not including, </form>.
        String form = page.Substring(page.IndexOf("<form"), page.IndexOf("</form>") - page.IndexOf("<form"));
        Assert.Contains("<div class=\"wrapper\">  <header class=\"main-header\">", form);
        Assert.Contains("<span class=\"hidden-xs\">Juan Pérez</span>", form);
        Assert.Contains("<p>Juan Pérez</p>", form);
        Assert.Contains("MODULO: ACADÉMICO", form);
        Assert.Contains("<a href=\"wbp_calendario.aspx\"><i class=\"fa fa-circle-o\"></i> <span>Calendario</span></a>", form);
        Assert.Contains("Cerrar Sesión", form);
        Assert.Contains("<div class=\"gx-content-placeholder\"><section class=\"content\"><p>Página de ejemplo.</p></section></div>", form);
        Assert.Contains("<footer class=\"main-footer\">", form);
        Assert.Equal("AC000000000", Field(form, "vRECU_ID_MPAGE"));
        Assert.Equal("3000", Field(form, "SCAMESSAGE1_MPAGE_Delayuntilclose"));
        Assert.Contains("<script type=\"text/javascript\" src=\"mpg_seg_nuevo.js", page.Substring(page.IndexOf("</form>")));
        Assert.EndsWith("</body>\n</html>\n", page);
        // Decrypt64 turns any failure into "", so a non-empty result shows that GX_SESSION_ID was
        // encrypted with this process's server key.
        Assert.NotEqual("", Crypto.Decrypt64(context.CookiesSet["GX_SESSION_ID"], Crypto.GetServerKey()));
    }

    [Fact]
    public void ModuleRules()
    {
        // The gear's onclick has the form gx_label_ctrl writes for jsCode 5, so the event is the
        // last comma-separated part of the click code.
        String academico = Page(Session("U001", "Juan Pérez", "AC000000000", "Académico"));
        Assert.Contains("<div class=\"Btn_Configuracion\" ><i class=\"fa fa-gears\"></i></div></span>", academico);
        Assert.Contains("onclick=\"var f=document.forms[0];f._EventName.value='EREALIZAR CONFIGURACION_MPAGE.';f.submit();\"", academico);
        // The Personal module lists only the RH subtree and shows no gear.
        String personal = Page(Session("U001", "Juan Pérez", "RH000000000", "Personal"));
        Assert.Contains("MODULO: PERSONAL", personal);
        Assert.Contains("<span>Planillas</span>", personal);
        Assert.DoesNotContain("Matrículas", personal);
        Assert.DoesNotContain("fa-gears", personal);
        String none = Page(Session("U001", "Juan Pérez"));
        Assert.Contains("padding-left: 0px;\">--", none);
    }

    [Fact]
    public void NestedMenuEntries()
    {
        var context = new GxContext();
        // AC000000000 is the parent of AC010000000 and AC020000000, so children is 2. AC010000000
        // has a child of its own and so becomes a treeview whose nested list holds the page link.
        new prc_seg_gxmenu(context).execute("AC000000000", 1, out short children, out String html);
        Assert.Equal(2, children);
        Assert.Matches("<li class=\"treeview\"><a href=\"#\">.*<span>Matrículas</span>.*</a><ul class=\"treeview-menu\">.*<a href=\"wbp_matricula.aspx\">.*Nueva matrícula.*</ul></li>", html);
        // AC020000000 is no row's parent, so the result is 0 children and no HTML.
        new prc_seg_gxmenu(context).execute("AC020000000", 2, out children, out html);
        Assert.Equal(0, children);
        Assert.Equal("", html);
        context.CloseConnections();
    }

    [Fact]
    public void SessionGuardLogsARememberedUserBackIn()
    {
        var session = new GxWebSession();
        // The empty session leaves only the cookies to go on: ID_CERRAR_SESION holds "1", and the
        // other two hold a seeded login and its password.
        var cookies = new Dictionary<String, String> { ["ID_CERRAR_SESION"] = Crypto.Encrypt64("1", FixedKey), ["ID_USER"] = Crypto.Encrypt64("jperez", FixedKey), ["ID_CLAVE"] = Crypto.Encrypt64("secreto", FixedKey) };
        GxContext context = Request(session, null, cookies);
        Assert.False(context.WillRedirect());
        Assert.Contains("<p>Juan Pérez</p>", context.Output.ToString());
        Assert.Equal("U001", session.Get("SES_CODIGO_USUARIO"));

        // A wrong password redirects to inicio.aspx with nothing rendered. Each step uses a fresh
        // session so the first login does not carry over.
        cookies["ID_CLAVE"] = Crypto.Encrypt64("otra", FixedKey);
        context = Request(new GxWebSession(), null, cookies);
        Assert.Equal("inicio.aspx", context.wjLoc);
        Assert.Equal("", context.Output.ToString());

        // Without ID_CERRAR_SESION, even the right credentials redirect.
        cookies.Remove("ID_CERRAR_SESION");
        cookies["ID_CLAVE"] = Crypto.Encrypt64("secreto", FixedKey);
        context = Request(new GxWebSession(), null, cookies);
        Assert.Equal("inicio.aspx", context.wjLoc);
        Assert.Equal("", context.Output.ToString());
    }

    [Fact]
    public void LoginCodes()
    {
        var context = new GxContext();
        String user = "jperez", password = "secreto";
        short remember = 1;
        new prc_act_login(context).execute(ref user, ref password, ref remember, out int code, out String message);
        Assert.Equal((0, ""), (code, message));
        Assert.Equal("U001", context.GetSession().Get("SES_CODIGO_USUARIO"));
        Assert.Equal("Juan Pérez", context.GetSession().Get("SES_NOMBRE_USUARIO"));
        password = "otra";
        new prc_act_login(context).execute(ref user, ref password, ref remember, out code, out message);
        Assert.Equal((2, "Clave incorrecta"), (code, message));
        // The password is still wrong, yet an unknown login reports code 1, not 2.
        user = "nadie";
        new prc_act_login(context).execute(ref user, ref password, ref remember, out code, out message);
        Assert.Equal((1, "Usuario no existe"), (code, message));
        context.CloseConnections();
    }

    [Fact]
    public void CookieThatDoesNotDecryptGivesEmpty()
    {
        var context = new GxContext();
        // Both a value encrypted under a fresh random key and text that is not Base64 come back as
        // "".
        new prc_seg_desencripta_fija(context).execute(Crypto.Encrypt64("1", Crypto.GetEncryptionKey()), out String otherKey);
        new prc_seg_desencripta_fija(context).execute("no es base64", out String notBase64);
        Assert.Equal(("", ""), (otherKey, notBase64));
    }

    [Fact]
    public void EventsAnswerThePage()
    {
        // Each event with the _MPAGE suffix is answered with the whole page again and never
        // reaches the content page, whose echo line stays absent.
        foreach (String eventName in new[] { "ERFR_MPAGE.", "ESTART_MPAGE.", "EREFRESH_MPAGE.", "ETRACKCONTEXT_GX1_MPAGE.", "ELOAD_MPAGE.", "EENTER_MPAGE." })
        {
            String page = Page(Session("U001", "Juan Pérez", "AC000000000", "Académico"), new Dictionary<String, String> { ["_EventName"] = eventName });
            Assert.Contains("MODULO: ACADÉMICO", page);
            Assert.DoesNotContain("Evento de la página", page);
            Assert.EndsWith("</html>\n", page);
        }
        String entered = Page(Session("U001", "Juan Pérez"), new Dictionary<String, String> { ["_EventName"] = "EENTER." });
        Assert.Contains("<p>Evento de la página: EENTER.</p>", entered);
    }

    [Fact]
    public void WrappedCallWritesTheSamePage()
    {
        // Repeats by hand what a request does: data stores first, then setDataArea, which links
        // master and content both ways, then setparameters and getresponse.
        var context = new GxContext("GET", new Dictionary<String, String>(), new Dictionary<String, String>(), Session("U001", "Juan Pérez", "AC000000000", "Académico"));
        DataStoreUtil.LoadDataStores(context);
        var master = new mpg_seg_nuevo(context);
        master.setDataArea(new ExamplePage(context));
        master.setparameters(new Object[] { });
        master.getresponse("");
        context.CloseConnections();
        Assert.Equal(Page(Session("U001", "Juan Pérez", "AC000000000", "Académico")), context.Output.ToString());
    }

    [Fact]
    public void ConfiguracionOpensInInsertOrUpdate()
    {
        // The hidden field MPW0010 names the component loaded into that slot, and every field
        // inside the component carries the MPW0010 prefix.
        var open = new Dictionary<String, String> { ["_EventName"] = "EREALIZAR CONFIGURACION_MPAGE." };
        String page = Page(Session("U001", "Juan Pérez", "AC000000000", "Académico"), open);
        String component = page.Substring(page.IndexOf("<div class=\"gxwebcomponent\" id=\"gxHTMLWrpMPW0010\">"));
        Assert.Equal("ConfiguracionCalendario", Field(page, "MPW0010"));
        Assert.StartsWith("<div class=\"gxwebcomponent\" id=\"gxHTMLWrpMPW0010\"><div id=\"MPW0010MYMODAL\"", component);
        Assert.Contains("Configuración de Calendarios", component);
        // U001 has no seeded row, so the dialog opens in INS mode with an empty value, while
        // U002's row opens it in UPD mode.
        Assert.Equal(("U001", "INS"), (Field(component, "MPW0010vUSECOD"), Field(component, "MPW0010vTRNMODE")));
        Assert.Contains("name=\"MPW0010vCONFSIST\" value=\"\"", component);

        page = Page(Session("U002", "María López", "AC000000000", "Académico"), open);
        Assert.Equal("UPD", Field(page, "MPW0010vTRNMODE"));
        Assert.Contains("name=\"MPW0010vCONFSIST\" value=\"lunes a viernes\"", page);
    }

    [Fact]
    public void ConfiguracionSavesInsertThenUpdate()
    {
        String page = Page(Session("U001", "Juan Pérez", "AC000000000", "Académico"), new Dictionary<String, String> { ["_EventName"] = "EREALIZAR CONFIGURACION_MPAGE." });
        Assert.Contains("onclick=\"var f=document.forms[0];f._EventName.value='MPW0010EENTER.';f.submit();\"", page);
        foreach (String value in new[] { "sábados", "domingos" })
        {
            // Each pass posts the new value with the hidden fields echoed from the last answer.
            // The first pass saves in INS mode, and the second in the UPD mode that the first
            // answer carried.
            var form = new Dictionary<String, String> { ["_EventName"] = "MPW0010EENTER.", ["MPW0010vCONFSIST"] = value };
            foreach (String name in new[] { "MPW0010", "MPW0010vUSECOD", "MPW0010vACCION", "MPW0010vTRNMODE" })
            {
                form[name] = Field(page, name);
            }
            page = Page(Session("U001", "Juan Pérez", "AC000000000", "Académico"), form);
            Assert.Equal(value, Scalar("SELECT ConfSist FROM ConfiguracionCalendario WHERE UseCod = @p0", "U001"));
            Assert.Equal("UPD", Field(page, "MPW0010vTRNMODE"));
            // gx_hidden_field encodes with WebUtility.HtmlEncode, which writes á as &#225;.
            Assert.Contains("name=\"MPW0010vCONFSIST\" value=\"" + value.Replace("á", "&#225;") + "\"", page);
            Assert.DoesNotContain("Evento de la página", page);
        }
    }
}
