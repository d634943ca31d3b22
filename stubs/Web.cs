// Stand-in for the generator's web runtime: pages, master pages, web components and the HTML they write.
// Events arrive as whole-page posts with the form field _EventName; the runtime's ajax path is not rebuilt,
// so what only acts there (AssignAttri, AssignProp, ajax_rsp*, setEventMetadata, SendSecurityToken) does nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using GeneXus.Application;
using GeneXus.Encryption;
using GeneXus.Http;
using GeneXus.WebControls;

namespace GeneXus.Http
{
    public abstract class GXHttpHandler
    {
        public bool isAjaxCallMode() => ajaxCallMode;
        public void setAjaxCallMode() => ajaxCallMode = true;
        /// <summary>
        /// Always false in this stub, whereas GeneXus takes full-ajax mode from the application's
        /// settings, so pages here only follow the non-ajax branch.
        /// </summary>
        public bool isFullAjaxMode() => false;
        public String cgiGet(String name) => context.cgiGet(name);
        public void CallWebObject(String url) => context.wjLoc = url;
        public String formatLink(String url) => url;
        public void AssignAttri(String prefix, bool isMasterPage, String name, String value) { }
        public void AssignProp(String prefix, bool isMasterPage, String control, String property, String value, bool sendAjax) { }
        public void setEventMetadata(String eventName, String metadata) { }
        public void SendSecurityToken(String prefix) { }
        public void flushBuffer() { } // the host reads the whole page from the context
        public String Encrypt64(String value, String key) => Crypto.Encrypt64(value, key);
        public String Decrypt64(String value, String key) => Crypto.Decrypt64(value, key);

        public String GetSecureSignedToken(String prefix, String value, IGxContext context)
        {
            byte[] data = Encoding.UTF8.GetBytes(prefix + value);
            return Convert.ToBase64String(HMACSHA256.HashData(Convert.FromHexString(Crypto.GetServerKey()), data));
        }

        public void disableOutput() => context.OutputEnabled = false;
        public void enableOutput() => context.OutputEnabled = true;
        public bool isOutputEnabled() => context.OutputEnabled;
        public void disableJsOutput() => context.JsOutputEnabled = false;
        public void enableJsOutput() => context.JsOutputEnabled = true;
        public bool isJsOutputEnabled() => context.JsOutputEnabled;

        public void AddStyleSheetFile(String file, String urlBuildNumber, bool isDeferred)
        {
            context.WriteHtmlTextNl("<link href=\"" + file + urlBuildNumber + "\" rel=\"stylesheet\" type=\"text/css\" />");
        }

        public void AddThemeStyleSheetFile(String kbPrefix, String file, String urlBuildNumber)
        {
            AddStyleSheetFile(kbPrefix + file, urlBuildNumber, false);
        }

        public String GetCacheInvalidationToken() => CacheInvalidationToken;

        // Creates the component class named (any case) in the caller's assembly; an unknown name gives the null component.
        public GXWebComponent getWebComponent(Type caller, String nameSpace, String name, Object[] args)
        {
            Type type = caller.Assembly.GetType(nameSpace + "." + name, false, true);
            return type == null ? new GXNullWebComponent() : (GXWebComponent)Activator.CreateInstance(type, args);
        }

        static readonly String CacheInvalidationToken = DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture);
        protected IGxContext context;
        protected bool IsMain;
        protected bool isStatic;
        bool ajaxCallMode;
    }

    public abstract class GXMasterPage : GXHttpHandler
    {
        public void setDataArea(GXDataArea dataArea)
        {
            this.dataArea = dataArea;
            dataArea.MasterPageObj = this;
        }

        public GXDataArea getDataAreaObject() => dataArea;
        public bool ShowMPWhenPopUp() => false;
        protected abstract void createObjects();
        public abstract void webExecute();
        public abstract String GetPgmname();
        public abstract String GetPgmdesc();
        public abstract void setparameters(Object[] obj);
        public abstract String getresponse(String sGXDynURL);
        public abstract void master_styles();
        public abstract void initialize_properties();
        public abstract bool SupportAjaxEvent();
        public abstract void InitializeDynEvents();
        public abstract void cleanup();
        public abstract void initialize();

        GXDataArea dataArea;
    }

    // The content page that a master page frames.
    public abstract class GXDataArea : GXHttpHandler
    {
        public GXWebForm GetForm() => Form;

        public void RenderHtmlHeaders()
        {
            context.WriteHtmlTextNl("<!DOCTYPE html>");
            context.WriteHtmlTextNl("<html>");
            context.WriteHtmlTextNl("<head>");
            context.WriteHtmlTextNl("<meta charset=\"utf-8\" />");
            foreach (KeyValuePair<String, String> meta in Form.Meta)
            {
                context.WriteHtmlTextNl("<meta name=\"" + meta.Key + "\" content=\"" + meta.Value + "\" />");
            }
            foreach (KeyValuePair<String, String> meta in Form.Metaequiv)
            {
                context.WriteHtmlTextNl("<meta http-equiv=\"" + meta.Key + "\" content=\"" + meta.Value + "\" />");
            }
            context.WriteHtmlTextNl(Form.Headerrawhtml);
            MasterPageObj.master_styles();
            context.WriteHtmlTextNl("</head>");
            context.WriteHtmlTextNl("<body>");
        }

        public void RenderHtmlOpenForm()
        {
            context.WriteHtmlTextNl("<form id=\"MAINFORM\" name=\"MAINFORM\" method=\"post\">");
            GxWebStd.gx_hidden_field(context, "_EventName", "");
            GxWebStd.gx_hidden_field(context, "_EventGridId", "");
            GxWebStd.gx_hidden_field(context, "_EventRowId", "");
        }

        public abstract void RenderHtmlContent();
        public void RenderHtmlCloseForm() => context.WriteHtmlTextNl("</form>");
        public virtual int ExecuteStartEvent() => 0;
        public abstract void DispatchEvents();

        public GXMasterPage MasterPageObj;
        protected readonly GXWebForm Form = new GXWebForm();
    }

    public static class GxWebStd
    {
        public static void gx_hidden_field(IGxContext context, String name, String value)
        {
            context.WriteHtmlTextNl("<input type=\"hidden\" name=\"" + name + "\" id=\"" + name + "\" value=\"" + WebUtility.HtmlEncode(value) + "\" />");
        }

        public static void ClassAttribute(IGxContext context, String cssClass)
        {
            context.WriteHtmlText(" class=\"" + cssClass + "\"");
        }

        public static bool gx_redirect(IGxContext context) => context.WillRedirect();

        // Format 2 writes the caption as raw HTML; otherwise a span holds it. Where jsCode is 5, a click posts
        // the form with _EventName set to the event named last in userOnClickCode.
        public static void gx_label_ctrl(IGxContext context, String name, String caption, String link, String target,
            String eventJsCode, String userOnClickCode, String style, String cssClass, int jsCode, String tooltip,
            int visible, int enabled, int format, String helpUrl)
        {
            if (format == 2)
            {
                context.WriteHtmlText(caption);
                return;
            }
            // Here link, target, style, visible, enabled and helpUrl are ignored, so every label
            // is written visible and without a link. GeneXus's gx_label_ctrl uses them for the
            // anchor, the inline style and the visibility.
            String onClick = "";
            if (jsCode == 5)
            {
                String eventName = userOnClickCode.Substring(userOnClickCode.LastIndexOf(',') + 1).Trim('\'');
                onClick = " onclick=\"var f=document.forms[0];f._EventName.value='" + eventName + "';f.submit();\"";
            }
            context.WriteHtmlText("<span id=\"" + name + "\" class=\"" + cssClass + "\" title=\"" + tooltip + "\"" + onClick + ">" + caption + "</span>");
        }
    }

    public class HttpAjaxContext
    {
        public void ajax_rspStartCmp(String id) { }
        public void ajax_rspEndCmp() { }
    }
}

namespace GeneXus.Http.Client
{
    // The session that the host keeps for one browser.
    public interface IGxSession
    {
        String Get(String key);
        void Set(String key, String value);
    }

    /// <summary>
    /// In this stub the values live only in this object's dictionary, and a new instance starts
    /// empty. GeneXus's GxWebSession instead stands over the web server's session for the browser.
    /// </summary>
    public class GxWebSession : IGxSession
    {
        public String Get(String key) => values.TryGetValue(key, out String value) ? value : "";
        public void Set(String key, String value) => values[key] = value;

        readonly Dictionary<String, String> values = new Dictionary<String, String>();
    }
}

namespace GeneXus.WebControls
{
    public class GXWebComponent : GXHttpHandler
    {
        public virtual void ComponentInit() { }
        public virtual void setjustcreated() { }
        public virtual void componentprepare(Object[] obj) { }
        public virtual void componentbind(Object[] obj) { }
        public virtual void componentstart() { }
        public virtual void componentprocess(String sPPrefix, String sPSFPrefix, String sCompEvt) { }
        public virtual void componentdraw() { }
        public virtual void componentjscripts() { }
        public virtual void componentthemes() { }

        public String Name;
    }

    public class GXNullWebComponent : GXWebComponent
    {
    }

    public class GXUserControl
    {
        public void SetProperty(String name, Object value) => properties[name] = value;

        // The control's container, its properties as data- attributes, for the control's script to fill.
        public void Render(IGxContext context, String controlType, String internalName, String containerName)
        {
            String attributes = "";
            foreach (KeyValuePair<String, Object> property in properties)
            {
                attributes += " data-" + property.Key.ToLowerInvariant() + "=\"" + WebUtility.HtmlEncode(Convert.ToString(property.Value, CultureInfo.InvariantCulture)) + "\"";
            }
            context.WriteHtmlText("<div id=\"" + containerName + "\" data-gx-control=\"" + controlType + "\"" + attributes + "></div>");
        }

        readonly Dictionary<String, Object> properties = new Dictionary<String, Object>();
    }

    public class GXDataAreaControl
    {
        public void setDataArea(GXDataArea dataArea) => DataArea = dataArea;

        public GXDataArea DataArea;
    }

    public class GXWebForm
    {
        public readonly GxMetaCollection Meta = new GxMetaCollection();
        public readonly GxMetaCollection Metaequiv = new GxMetaCollection();
        public readonly GxStringCollection Jscriptsrc = new GxStringCollection();
        public String Headerrawhtml = "";
        public String Internalname = "";
    }

    public class GxMetaCollection : List<KeyValuePair<String, String>>
    {
        public void addItem(String name, String content, int index) => Add(new KeyValuePair<String, String>(name, content));
    }

    public class GxStringCollection : List<String>
    {
        public String Item(int index) => this[index - 1];
    }
}
