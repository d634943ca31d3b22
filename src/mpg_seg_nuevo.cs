/*
 * Builds the shared AdminLTE-style page frame that wraps a content page: the head resources, a
 * sidebar with the user and a module menu, a footer, a message control, a calendar-configuration
 * button and an embedded web component shown in a modal. A request runs PA0W2 to set up the
 * session cookie key, then WS0W2, which runs the start events and dispatches any posted event,
 * then WE0W2, which refreshes and renders the frame and closes the form. The layout is held as
 * HTML strings in label captions that S122 rebuilds on start and on refresh. Session values drive
 * the content: a blank user name sends control to S112, which re-logs in from cookies or
 * redirects. The module code picks the menu and decides whether the configuration button shows.
 * mpg_seg_nuevo__default supplies the single query that looks up the user's calendar configuration
 * row.
 */
using System;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Http;
using GeneXus.Utils;
using GeneXus.Application;
using GeneXus.Encryption;
using GeneXus.Http.Client;
using GeneXus.WebControls;
namespace GeneXus.Programs
{
   /// <summary>
   /// Label captions, hidden-field values and the loaded web component all live in instance fields.
   /// initialize() must run before any rendering because it allocates these fields, and the request
   /// methods read and rewrite them in sequence.
   /// </summary>
   public class mpg_seg_nuevo : GXMasterPage
   {
      /// <summary>
      /// Standalone use: this constructor creates its own context and loads the data stores. IsMain
      /// is set to true so that cleanup() also closes the database connections.
      /// </summary>
      public mpg_seg_nuevo( )
      {
         context = new GxContext(  );
         DataStoreUtil.LoadDataStores( context);
         dsAFPrivado = context.GetDataStore("AFPrivado");
         dsDefault = context.GetDataStore("Default");
         IsMain = true;
      }

      /// <summary>
      /// Embedded use: this constructor shares the caller's context. IsMain is false, so cleanup()
      /// leaves the connections for the owner of that context to close.
      /// </summary>
      public mpg_seg_nuevo( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsAFPrivado = context.GetDataStore("AFPrivado");
         dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      public void execute( )
      {
         executePrivate();
      }

      /// <summary>
      /// Marks the page as dynamic before running the normal web request cycle.
      /// </summary>
      void executePrivate( )
      {
         isStatic = false;
         webExecute();
      }

      protected override void createObjects( )
      {
      }

      protected void INITWEB( )
      {
         initialize_properties( ) ;
      }

      /// <summary>
      /// Drives one request in the order PA0W2, WS0W2, WE0W2. createObjects and initialize run only
      /// while initialized is zero. WS0W2 can switch to ajax call mode when the content page's
      /// start event returns nonzero, and in that mode WE0W2 is skipped. cleanup() runs in every
      /// case.
      /// </summary>
      public override void webExecute( )
      {
         if ( initialized == 0 )
         {
            createObjects();
            initialize();
         }
         INITWEB( ) ;
         if ( ! isAjaxCallMode( ) )
         {
            PA0W2( ) ;
            if ( ( GxWebError == 0 ) && ! isAjaxCallMode( ) )
            {
               context.Gx_err = 0 ;
               WS0W2( ) ;
               if ( ! isAjaxCallMode( ) )
               {
                  WE0W2( ) ;
               }
            }
         }
         cleanup();
      }

      /// <summary>
      /// The content page owns the document head and form tags. The master only delegates to it,
      /// and does nothing in full ajax mode.
      /// </summary>
      protected void RenderHtmlHeaders( )
      {
         if ( ! isFullAjaxMode( ) )
         {
            getDataAreaObject().RenderHtmlHeaders();
         }
      }

      protected void RenderHtmlOpenForm( )
      {
         if ( ! isFullAjaxMode( ) )
         {
            getDataAreaObject().RenderHtmlOpenForm();
         }
      }

      /// <summary>
      /// Each hash is a signed token over the value formatted as text and right-trimmed, with the
      /// prefix "gxmpage_". The client echoes these back so a posted UseCod or ConfSist can be
      /// checked against its hash (see hsh:true in InitializeDynEvents). GXKey is then reloaded by
      /// decrypting the session cookie with the server key.
      /// </summary>
      protected void send_integrity_footer_hashes( )
      {
         GxWebStd.gx_hidden_field( context, "gxhash_USECOD_MPAGE", GetSecureSignedToken( "gxmpage_", StringUtil.RTrim( context.localUtil.Format( A41UseCod, "")), context));
         GxWebStd.gx_hidden_field( context, "gxhash_CONFSIST_MPAGE", GetSecureSignedToken( "gxmpage_", StringUtil.RTrim( context.localUtil.Format( A42ConfSist, "")), context));
         GXKey = Decrypt64( context.GetCookie( "GX_SESSION_ID"), Crypto.GetServerKey( )) ;
      }

      /// <summary>
      /// These hidden fields are the values that STRUP0W0 reads back on the next POST, so the field
      /// names here and there must match. The delay is written as a 9-digit integer with no
      /// decimals and then left-trimmed, so 3000 becomes "3000".
      /// </summary>
      protected void SendCloseFormHiddens( )
      {
         send_integrity_footer_hashes( ) ;
         GxWebStd.gx_hidden_field( context, "USECOD_MPAGE", A41UseCod);
         GxWebStd.gx_hidden_field( context, "gxhash_USECOD_MPAGE", GetSecureSignedToken( "gxmpage_", StringUtil.RTrim( context.localUtil.Format( A41UseCod, "")), context));
         GxWebStd.gx_hidden_field( context, "CONFSIST_MPAGE", A42ConfSist);
         GxWebStd.gx_hidden_field( context, "gxhash_CONFSIST_MPAGE", GetSecureSignedToken( "gxmpage_", StringUtil.RTrim( context.localUtil.Format( A42ConfSist, "")), context));
         GxWebStd.gx_hidden_field( context, "vRECU_ID_MPAGE", AV19RECU_ID);
         GxWebStd.gx_hidden_field( context, "SCAMESSAGE1_MPAGE_Messagetype", StringUtil.RTrim( Scamessage1_Messagetype));
         GxWebStd.gx_hidden_field( context, "SCAMESSAGE1_MPAGE_Delayuntilclose", StringUtil.LTrim( StringUtil.NToC( Scamessage1_Delayuntilclose, 9, 0, ".", "")));
      }

      /// <summary>
      /// Hidden fields and the security token are written before the content page closes the form,
      /// so that they sit inside it and are posted. In SPA requests, output is disabled from the
      /// form close through the closing body and html tags and is re-enabled at the end.
      /// </summary>
      protected void RenderHtmlCloseForm0W2( )
      {
         SendCloseFormHiddens( ) ;
         SendSecurityToken(sPrefix);
         if ( ! isFullAjaxMode( ) )
         {
            getDataAreaObject().RenderHtmlCloseForm();
         }
         if ( context.isSpaRequest( ) )
         {
            disableOutput();
         }
         if ( ! ( WebComp_Wc == null ) )
         {
            WebComp_Wc.componentjscripts();
         }
         context.AddJavascriptSource("Shared/jqueryui/jquery-ui-1.9.1.js", "", false, true);
         context.AddJavascriptSource("scaMessage/resources/js/jquery.pnotify.min.js", "", false, true);
         context.AddJavascriptSource("scaMessage/resources/js/classie.js", "", false, true);
         context.AddJavascriptSource("scaMessage/scaMessageRender.js", "", false, true);
         // The query-string token on the page script is a cache-invalidation value. Changing it
         // forces clients to fetch the script again.
         context.AddJavascriptSource("mpg_seg_nuevo.js", "?202081212363657", false, true);
         context.WriteHtmlTextNl( "</body>") ;
         context.WriteHtmlTextNl( "</html>") ;
         if ( context.isSpaRequest( ) )
         {
            enableOutput();
         }
      }

      public override String GetPgmname( )
      {
         return "MPG_SEG_Nuevo" ;
      }

      public override String GetPgmdesc( )
      {
         return "AdminLTE" ;
      }

      /// <summary>
      /// Wraps the content page's HTML in a div with class gx-content-placeholder. In SPA requests,
      /// HTML output is enabled and script output is disabled around the write, and both are
      /// flipped back afterwards.
      /// </summary>
      protected void RenderContentPlaceholder( )
      {
         if ( context.isSpaRequest( ) )
         {
            enableOutput();
         }
         if ( context.isSpaRequest( ) )
         {
            disableJsOutput();
         }
         context.WriteHtmlText( "<div") ;
         GxWebStd.ClassAttribute( context, "gx-content-placeholder");
         context.WriteHtmlText( ">") ;
         if ( ! isFullAjaxMode( ) )
         {
            getDataAreaObject().RenderHtmlContent();
         }
         context.WriteHtmlText( "</div>") ;
         if ( context.isSpaRequest( ) )
         {
            disableOutput();
         }
         if ( context.isSpaRequest( ) )
         {
            enableJsOutput();
         }
      }

      /// <summary>
      /// Renders the frame once per request, guarded by wbLoad. The order is fixed: TEXTHTML,
      /// content, TEXTHTML2, the asides, TEXTHTML3, the message control, the button, the component
      /// wrapper, then the modal script. The captions hold unbalanced HTML: TEXTHTML ends by
      /// opening the content-wrapper div, and TEXTHTML2 begins by closing it. Reordering these
      /// labels would break the nesting.
      /// </summary>
      protected void WB0W0( )
      {
         if ( context.isAjaxRequest( ) )
         {
            disableOutput();
         }
         if ( ! wbLoad )
         {
            RenderHtmlHeaders( ) ;
            RenderHtmlOpenForm( ) ;
            // A popup content page gets only its own content, without the frame, unless
            // ShowMPWhenPopUp allows the frame.
            if ( ! ShowMPWhenPopUp( ) && context.isPopUpObject( ) )
            {
               RenderContentPlaceholder( ) ;
               wbLoad = true;
               return  ;
            }
            GxWebStd.gx_label_ctrl( context, lblTexthtml_Internalname, lblTexthtml_Caption, "", "", lblTexthtml_Jsonclick, "'',true,'E_MPAGE.'", "", "TextBlock", 0, "", 1, 1, 2, "HLP_MPG_SEG_Nuevo.htm");
            RenderContentPlaceholder( ) ;
            GxWebStd.gx_label_ctrl( context, lblTexthtml2_Internalname, lblTexthtml2_Caption, "", "", lblTexthtml2_Jsonclick, "'',true,'E_MPAGE.'", "", "TextBlock", 0, "", 1, 1, 2, "HLP_MPG_SEG_Nuevo.htm");
            GxWebStd.gx_label_ctrl( context, lblAside_conf1_Internalname, lblAside_conf1_Caption, "", "", lblAside_conf1_Jsonclick, "'',true,'E_MPAGE.'", "", "TextBlock", 0, "", 1, 1, 2, "HLP_MPG_SEG_Nuevo.htm");
            GxWebStd.gx_label_ctrl( context, lblAside_conf2_Internalname, lblAside_conf2_Caption, "", "", lblAside_conf2_Jsonclick, "'',true,'E_MPAGE.'", "", "TextBlock", 0, "", 1, 1, 2, "HLP_MPG_SEG_Nuevo.htm");
            GxWebStd.gx_label_ctrl( context, lblTexthtml3_Internalname, lblTexthtml3_Caption, "", "", lblTexthtml3_Jsonclick, "'',true,'E_MPAGE.'", "", "TextBlock", 0, "", 1, 1, 2, "HLP_MPG_SEG_Nuevo.htm");
            ucScamessage1.SetProperty("MessageType", Scamessage1_Messagetype);
            ucScamessage1.SetProperty("DelayUntilClose", Scamessage1_Delayuntilclose);
            ucScamessage1.Render(context, "scamessage", Scamessage1_Internalname, "SCAMESSAGE1_MPAGEContainer");
            // The event string follows the posted format that EVT0W2 parses: a leading "E", the
            // name, and a trailing ".". Clicking the button therefore reaches E140W2.
            GxWebStd.gx_label_ctrl( context, lblBtnconfiguracion_Internalname, lblBtnconfiguracion_Caption, "", "", lblBtnconfiguracion_Jsonclick, "'',true,'EREALIZAR CONFIGURACION_MPAGE.'", "", "TextBlock", 5, "Configuración de Calendarios", 1, 1, 1, "HLP_MPG_SEG_Nuevo.htm");
            if ( ! isFullAjaxMode( ) )
            {
               // MPW0010 carries the name of the currently loaded component to the client. On a
               // later component event, EVT0W2 reads it back into OldWc and re-creates the
               // component from it.
               GxWebStd.gx_hidden_field( context, "MPW0010", StringUtil.RTrim( WebComp_Wc_Component));
               context.WriteHtmlText( "<div") ;
               GxWebStd.ClassAttribute( context, "gxwebcomponent");
               context.WriteHtmlText( " id=\""+"gxHTMLWrpMPW0010"+"\""+"") ;
               context.WriteHtmlText( ">") ;
               if ( StringUtil.Len( WebComp_Wc_Component) != 0 )
               {
                  // The comparison ignores case. Only a changed component is wrapped in
                  // ajax_rspStartCmp/ajax_rspEndCmp, so the client replaces the whole wrapper
                  // content instead of updating it in place.
                  bool componentChanged = ( StringUtil.StrCmp( StringUtil.Lower( OldWc), StringUtil.Lower( WebComp_Wc_Component)) != 0 );
                  if ( componentChanged )
                  {
                     context.httpAjaxContext.ajax_rspStartCmp("gxHTMLWrpMPW0010");
                  }
                  WebComp_Wc.componentdraw();
                  if ( componentChanged )
                  {
                     context.httpAjaxContext.ajax_rspEndCmp();
                  }
               }
               context.WriteHtmlText( "</div>") ;
            }
            GxWebStd.gx_label_ctrl( context, lblTxt_scriptmodal_Internalname, lblTxt_scriptmodal_Caption, "", "", lblTxt_scriptmodal_Jsonclick, "'',true,'E_MPAGE.'", "", "TextBlock", 0, "", 1, 1, 1, "HLP_MPG_SEG_Nuevo.htm");
         }
         wbLoad = true;
      }

      /// <summary>
      /// Resets the per-request flags and runs the master's start logic through STRUP0W0. It then
      /// runs the content page's start event, but only if no redirect is pending and nUserReturn is
      /// not 1. S112 can cause such a redirect.
      /// </summary>
      protected void START0W2( )
      {
         wbLoad = false;
         wbEnd = 0;
         wbStart = 0;
         context.wjLoc = "";
         context.nUserReturn = 0;
         context.wbHandled = 0;
         wbErr = false;
         STRUP0W0( ) ;
         if ( ! context.WillRedirect( ) && ( context.nUserReturn != 1 ) )
         {
            if ( context.isSpaRequest( ) )
            {
               disableJsOutput();
            }
            if ( getDataAreaObject().ExecuteStartEvent() != 0 )
            {
               setAjaxCallMode();
            }
            if ( context.isSpaRequest( ) )
            {
               enableJsOutput();
            }
         }
      }

      protected void WS0W2( )
      {
         START0W2( ) ;
         EVT0W2( ) ;
      }

      /// <summary>
      /// Handles only POSTs with no pending redirect and no error. _EventName is split into a
      /// one-letter type and a name. For example, "EREALIZAR CONFIGURACION_MPAGE." has type E.
      /// Stripping the trailing "." gives REALIZAR CONFIGURACION_MPAGE, which calls E140W2. An E
      /// name without the trailing dot, or an unknown name, leaves wbHandled at 0.
      /// </summary>
      protected void EVT0W2( )
      {
         if ( ( StringUtil.StrCmp(context.GetRequestMethod( ), "POST") == 0 ) && ! context.WillRedirect( ) && ( context.nUserReturn != 1 ) && ! wbErr )
         {
            sEvt = cgiGet( "_EventName");
            EvtGridId = cgiGet( "_EventGridId");
            EvtRowId = cgiGet( "_EventRowId");
            if ( StringUtil.Len( sEvt) > 0 )
            {
               sEvtType = StringUtil.Left( sEvt, 1);
               sEvt = StringUtil.Right( sEvt, StringUtil.Len( sEvt)-1);
               if ( StringUtil.StrCmp(sEvtType, "E") == 0 )
               {
                  sEvtType = StringUtil.Right( sEvt, 1);
                  if ( StringUtil.StrCmp(sEvtType, ".") == 0 )
                  {
                     sEvt = StringUtil.Left( sEvt, StringUtil.Len( sEvt)-1);
                     if ( StringUtil.StrCmp(sEvt, "RFR_MPAGE") == 0 )
                     {
                        context.wbHandled = 1;
                        dynload_actions( ) ;
                     }
                     else if ( StringUtil.StrCmp(sEvt, "START_MPAGE") == 0 )
                     {
                        context.wbHandled = 1;
                        dynload_actions( ) ;
                        E110W2 ();
                     }
                     else if ( StringUtil.StrCmp(sEvt, "REFRESH_MPAGE") == 0 )
                     {
                        context.wbHandled = 1;
                        dynload_actions( ) ;
                        E120W2 ();
                     }
                     else if ( StringUtil.StrCmp(sEvt, "TRACKCONTEXT_GX1_MPAGE") == 0 )
                     {
                        context.wbHandled = 1;
                        dynload_actions( ) ;
                        E130W2 ();
                     }
                     else if ( StringUtil.StrCmp(sEvt, "REALIZAR CONFIGURACION_MPAGE") == 0 )
                     {
                        context.wbHandled = 1;
                        dynload_actions( ) ;
                        E140W2 ();
                     }
                     else if ( StringUtil.StrCmp(sEvt, "LOAD_MPAGE") == 0 )
                     {
                        context.wbHandled = 1;
                        dynload_actions( ) ;
                        E150W2 ();
                     }
                     else if ( StringUtil.StrCmp(sEvt, "ENTER_MPAGE") == 0 )
                     {
                        // ENTER clears Rfr0gs only when no error was flagged earlier in the
                        // request.
                        context.wbHandled = 1;
                        if ( ! wbErr )
                        {
                           Rfr0gs = false;
                           dynload_actions( ) ;
                        }
                     }
                     else if ( StringUtil.StrCmp(sEvt, "LSCR") == 0 )
                     {
                        context.wbHandled = 1;
                        dynload_actions( ) ;
                     }
                  }
               }
               else if ( StringUtil.StrCmp(sEvtType, "M") == 0 )
               {
                  // For component events, the id is parsed from the text after the first two
                  // characters, and the event passed on is the text after the first six. Id 10
                  // corresponds to the MPW0010 container.
                  sEvtType = StringUtil.Right( sEvt, StringUtil.Len( sEvt)-2);
                  sEvt = StringUtil.Right( sEvt, StringUtil.Len( sEvt)-6);
                  nCmpId = (short)(NumberUtil.Val( sEvtType, "."));
                  if ( nCmpId == 10 )
                  {
                     OldWc = cgiGet( "MPW0010");
                     // The component is re-created from the posted name when that name is empty or
                     // differs from the one loaded now. Afterwards WebComp_Wc_Component always
                     // takes the posted name.
                     if ( ( StringUtil.Len( OldWc) == 0 ) || ( StringUtil.StrCmp(OldWc, WebComp_Wc_Component) != 0 ) )
                     {
                        WebComp_Wc = getWebComponent(GetType(), "GeneXus.Programs", OldWc, new Object[] {context} );
                        WebComp_Wc.ComponentInit();
                        WebComp_Wc.Name = "OldWc";
                        WebComp_Wc_Component = OldWc;
                     }
                     if ( StringUtil.Len( WebComp_Wc_Component) != 0 )
                     {
                        WebComp_Wc.componentprocess("MPW0010", "", sEvt);
                     }
                     WebComp_Wc_Component = OldWc;
                  }
               }
               // Events the master did not claim are handed to the content page. The flag is then
               // set so nothing else reprocesses them.
               if ( context.wbHandled == 0 )
               {
                  getDataAreaObject().DispatchEvents();
               }
               context.wbHandled = 1;
            }
         }
      }

      /// <summary>
      /// The frame is refreshed only when no redirect is pending. Because Refresh can itself
      /// trigger a redirect through S112, the form is closed only if none is pending afterwards
      /// either.
      /// </summary>
      protected void WE0W2( )
      {
         if ( ! GxWebStd.gx_redirect( context) )
         {
            Rfr0gs = true;
            Refresh();
            if ( ! GxWebStd.gx_redirect( context) )
            {
               RenderHtmlCloseForm0W2( ) ;
            }
         }
      }

      /// <summary>
      /// Runs at most once per instance, tracked by nDonePA. If the GX_SESSION_ID cookie is
      /// missing, it is created from the encryption key encrypted with the server key, and GXKey is
      /// always decrypted from the cookie. Script output is re-enabled only if it was enabled
      /// before being disabled for SPA.
      /// </summary>
      protected void PA0W2( )
      {
         if ( nDonePA == 0 )
         {
            if ( String.IsNullOrEmpty(StringUtil.RTrim( context.GetCookie( "GX_SESSION_ID"))) )
            {
               gxcookieaux = context.SetCookie( "GX_SESSION_ID", Encrypt64( Crypto.GetEncryptionKey( ), Crypto.GetServerKey( )), "", DateTime.MinValue, "", 0);
            }
            GXKey = Decrypt64( context.GetCookie( "GX_SESSION_ID"), Crypto.GetServerKey( )) ;
            toggleJsOutput = isJsOutputEnabled( );
            if ( context.isSpaRequest( ) )
            {
               disableJsOutput();
            }
            init_web_controls( ) ;
            if ( toggleJsOutput && context.isSpaRequest( ) )
            {
               enableJsOutput();
            }
            nDonePA = 1;
         }
      }

      protected void dynload_actions( )
      {
      }

      protected void send_integrity_hashes( )
      {
      }

      /// <summary>
      /// Only on ajax requests: it re-runs the dynamic-load actions and resets Gx_err before
      /// refreshing.
      /// </summary>
      protected void clear_multi_value_controls( )
      {
         if ( context.isAjaxRequest( ) )
         {
            dynload_actions( ) ;
            before_start_formulas( ) ;
         }
      }

      protected void fix_multi_value_controls( )
      {
      }

      /// <summary>
      /// In full ajax mode the footer hashes go out here. Otherwise SendCloseFormHiddens writes
      /// them when the form closes.
      /// </summary>
      public void Refresh( )
      {
         send_integrity_hashes( ) ;
         RF0W2( ) ;
         if ( isFullAjaxMode( ) )
         {
            send_integrity_footer_hashes( ) ;
         }
      }

      protected void initialize_formulas( )
      {
         context.Gx_err = 0;
      }

      /// <summary>
      /// When the frame is shown, it runs the refresh event E120W2 and starts a loaded component
      /// unless a redirect is pending. It then runs the load event and renders through WB0W0. A
      /// redirect raised by E120W2 skips the rendering.
      /// </summary>
      protected void RF0W2( )
      {
         initialize_formulas( ) ;
         clear_multi_value_controls( ) ;
         if ( ShowMPWhenPopUp( ) || ! context.isPopUpObject( ) )
         {
            E120W2 ();
            if ( ! context.WillRedirect( ) && ( context.nUserReturn != 1 ) && ( StringUtil.Len( WebComp_Wc_Component) != 0 ) )
            {
               WebComp_Wc.componentstart();
            }
            gxdyncontrolsrefreshing = true;
            fix_multi_value_controls( ) ;
            gxdyncontrolsrefreshing = false;
         }
         if ( ! context.WillRedirect( ) && ( context.nUserReturn != 1 ) )
         {
            E150W2 ();
            WB0W0( ) ;
            if ( context.isSpaRequest( ) )
            {
               enableOutput();
            }
         }
      }

      protected void send_integrity_lvl_hashes0W2( )
      {
      }

      protected void before_start_formulas( )
      {
         context.Gx_err = 0;
      }

      /// <summary>
      /// wbGlbDoneStart is 0 while the start event E110W2 runs and 1 afterwards. On POST it
      /// restores the values that SendCloseFormHiddens wrote. The delay is parsed with "." as
      /// decimal and "," as thousands separator and then truncated to int.
      /// </summary>
      protected void STRUP0W0( )
      {
         before_start_formulas( ) ;
         context.wbGlbDoneStart = 0;
         E110W2 ();
         context.wbGlbDoneStart = 1;
         if ( StringUtil.StrCmp(context.GetRequestMethod( ), "POST") == 0 )
         {
            AV19RECU_ID = cgiGet( "vRECU_ID_MPAGE");
            Scamessage1_Messagetype = cgiGet( "SCAMESSAGE1_MPAGE_Messagetype");
            Scamessage1_Delayuntilclose = (int)(context.localUtil.CToN( cgiGet( "SCAMESSAGE1_MPAGE_Delayuntilclose"), ".", ","));
            GXKey = Decrypt64( context.GetCookie( "GX_SESSION_ID"), Crypto.GetServerKey( )) ;
         }
         else
         {
            dynload_actions( ) ;
         }
      }

      /// <summary>
      /// Runs the start event on its own, stopping early if a subroutine asked to return.
      /// </summary>
      protected void GXStart( )
      {
         E110W2 ();
         if ( returnInSub )
         {
            return  ;
         }
      }

      /// <summary>
      /// The start event sets the viewport and compatibility meta tags, a favicon link, the
      /// stylesheet links and the theme stylesheet on the form head. It then builds the layout
      /// through S122. A blank session user name runs S112 first, which can redirect. The
      /// configuration button caption is emptied and filled with the gear icon only when the module
      /// code is exactly "AC000000000", so for any other module the label renders nothing.
      /// </summary>
      protected void E110W2( )
      {
         // The content page's form is used when one exists, so the head entries land on the page
         // that actually renders the head. Otherwise this page's own Form is used.
         GXWebForm currentForm = ( getDataAreaObject() == null ? Form : getDataAreaObject().GetForm() );
         currentForm.Meta.addItem("viewport", "width=device-width, initial-scale=1, maximum-scale=1, user-scalable=no", 0) ;
         currentForm.Metaequiv.addItem("X-UA-Compatible", "IE=10", 0) ;
         lblTxt_scriptmodal_Caption = "";
         AssignCaption( lblTxt_scriptmodal_Internalname, lblTxt_scriptmodal_Caption);
         AV18NOMBRE_USUARIO = AV33WEBSESSION.Get("SES_NOMBRE_USUARIO");
         if ( ( StringUtil.StrCmp(AV18NOMBRE_USUARIO, "") == 0 ) || String.IsNullOrEmpty(StringUtil.RTrim( AV18NOMBRE_USUARIO)) )
         {
            S112 ();
            if ( returnInSub )
            {
               return  ;
            }
         }
         currentForm.Headerrawhtml = "<link rel=\"shortcut icon\" href=\""+context.convertURL( context.GetImagePath( "2bfe8459-a08f-435b-8fad-be5b9d34e7e4", "", context.GetTheme( )))+"\">";
         String[] styleSheets = new String[] {
            "static/bootstrap/css/bootstrap.css",
            "static/dist/css/font-awesome.min.css",
            "static/dist/css/docs.css",
            "static/dist/css/docs_cws.css",
            "static/dist/css/ionicons.min.css",
            "static/dist/css/AdminLTE.css",
            "static/dist/css/skins/_all-skins.css",
            "static/plugins/iCheck/flat/blue.css",
            "static/plugins/morris/morris.css",
            "static/plugins/jvectormap/jquery-jvectormap-1.2.2.css",
            "static/plugins/datepicker/datepicker3.css",
            "static/plugins/daterangepicker/daterangepicker.css",
            "static/plugins/bootstrap-wysihtml5/bootstrap3-wysihtml5.min.css",
            "static/dist/bootstrap-datetimepicker.css"
         };
         foreach ( String styleSheet in styleSheets )
         {
            currentForm.Headerrawhtml = currentForm.Headerrawhtml+"<link href=\""+styleSheet+"\" rel=\"stylesheet\" type=\"text/css\" />";
         }
         AV29USUA_TEMA = "MenuGreenBlack";
         // AV29USUA_TEMA is set to a fixed nonblank value just above, so this adds
         // tema/MenuGreenBlack.css.
         if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV29USUA_TEMA)) && ( StringUtil.StrCmp(AV29USUA_TEMA, "") != 0 ) )
         {
            currentForm.Headerrawhtml = currentForm.Headerrawhtml+"<link href=\"static/dist/css/tema/"+AV29USUA_TEMA+".css\" rel=\"stylesheet\" type=\"text/css\" />";
         }
         S122 ();
         if ( returnInSub )
         {
            return  ;
         }
         // The module code is also pushed to the client (AssignAttri) so it is posted back in
         // vRECU_ID_MPAGE.
         AV19RECU_ID = AV33WEBSESSION.Get("SES_CODIGO_MODULO");
         AssignAttri("", true, "AV19RECU_ID", AV19RECU_ID);
         lblBtnconfiguracion_Caption = "";
         AssignCaption( lblBtnconfiguracion_Internalname, lblBtnconfiguracion_Caption);
         if ( StringUtil.StrCmp(AV19RECU_ID, "AC000000000") == 0 )
         {
            lblBtnconfiguracion_Caption = "<div class=\"Btn_Configuracion\" ><i class=\"fa fa-gears\"></i></div>";
            AssignCaption( lblBtnconfiguracion_Internalname, lblBtnconfiguracion_Caption);
         }
      }

      /// <summary>
      /// The refresh event repeats the session check and clears the modal script so a previous
      /// toggle does not run again. It then rebuilds the layout. S122 resets each caption before
      /// appending, so repeated refreshes do not duplicate the HTML.
      /// </summary>
      protected void E120W2( )
      {
         AV18NOMBRE_USUARIO = AV33WEBSESSION.Get("SES_NOMBRE_USUARIO");
         if ( ( StringUtil.StrCmp(AV18NOMBRE_USUARIO, "") == 0 ) || String.IsNullOrEmpty(StringUtil.RTrim( AV18NOMBRE_USUARIO)) )
         {
            S112 ();
            if ( returnInSub )
            {
               return  ;
            }
         }
         lblTxt_scriptmodal_Caption = "";
         AssignCaption( lblTxt_scriptmodal_Internalname, lblTxt_scriptmodal_Caption);
         S122 ();
         if ( returnInSub )
         {
            return  ;
         }
      }

      /// <summary>
      /// Setting the caption through AssignProp lets ajax responses carry the new text to the
      /// client as well as to the server-side render.
      /// </summary>
      protected void AssignCaption( String internalName ,
                                    String caption )
      {
         AssignProp("", true, internalName, "Caption", caption, true);
      }

      /// <summary>
      /// Appends to the accumulated caption and reassigns the whole string after each piece, so the
      /// last assignment always holds the complete fragment.
      /// </summary>
      protected void AddTexthtml( String text )
      {
         lblTexthtml_Caption += text;
         AssignCaption( lblTexthtml_Internalname, lblTexthtml_Caption);
      }

      protected void AddTexthtml2( String text )
      {
         lblTexthtml2_Caption += text;
         AssignCaption( lblTexthtml2_Internalname, lblTexthtml2_Caption);
      }

      protected void AddTexthtml3( String text )
      {
         lblTexthtml3_Caption += text;
         AssignCaption( lblTexthtml3_Internalname, lblTexthtml3_Caption);
      }

      /// <summary>
      /// Builds the three HTML fragments of the frame and queues page scripts in Jscriptsrc, which
      /// define_styles emits later. TEXTHTML gets the wrapper, the header from prc_seg_getheader,
      /// and the sidebar with the session user, the module description or "--", the menu HTML from
      /// prc_seg_gxmenu and a logout link. It ends by opening content-wrapper. TEXTHTML2 closes it
      /// and adds the footer, and TEXTHTML3 adds the closing scripts.
      /// </summary>
      protected void S122( )
      {
         GXWebForm currentForm = ( getDataAreaObject() == null ? Form : getDataAreaObject().GetForm() );
         currentForm.Jscriptsrc.Add("static/dist/jquery-2.1.1.min.js") ;
         currentForm.Jscriptsrc.Add("static/dist/bootstrap.min.js") ;
         currentForm.Jscriptsrc.Add("static/dist/moment-with-locales.js") ;
         currentForm.Jscriptsrc.Add("static/dist/jquery-2.1.1.min.js") ;
         currentForm.Jscriptsrc.Add("static/dist/bootstrap-datetimepicker.js") ;
         currentForm.Jscriptsrc.Add("static/plugins/slimScroll/jquery.slimscroll.min.js") ;
         // Resetting to empty before appending keeps the fragment from growing on each call. The
         // same holds for the direct assignments that start TEXTHTML2 and TEXTHTML3.
         lblTexthtml_Caption = "";
         AssignCaption( lblTexthtml_Internalname, lblTexthtml_Caption);
         AddTexthtml( "<div class=\"wrapper\">");
         new prc_seg_getheader(context ).execute( out  GXt_char1) ;
         AddTexthtml( GXt_char1);
         AddTexthtml( "  \t<!-- Left side column. contains the logo and sidebar -->");
         AddTexthtml( "  \t<aside class=\"main-sidebar\">");
         AddTexthtml( "         <!-- sidebar: style can be found in sidebar.less -->");
         AddTexthtml( "         <section class=\"sidebar\">");
         AddTexthtml( "         <!-- Sidebar user panel -->");
         AddTexthtml( "         <div class=\"user-panel\">");
         AddTexthtml( "         \t<div class=\"pull-left image\">");
         AddTexthtml( "         \t\t<img src=\""+context.convertURL( context.GetImagePath( "7fb117b6-80af-45cb-9e58-a6c76bbde950", "", context.GetTheme( )))+"\" class=\"img-circle\" alt=\"User Image\">");
         AddTexthtml( "         \t</div>");
         AddTexthtml( "         <div class=\"pull-left info\">");
         AddTexthtml( "         <p>"+AV33WEBSESSION.Get("SES_NOMBRE_USUARIO")+"</p>");
         AddTexthtml( "         <a href=\"#\"><i class=\"fa fa-circle text-success\"></i> En linea</a>");
         AddTexthtml( "         </div>");
         AddTexthtml( "         </div>");
         AddTexthtml( "         \t<div class=\"user-panel label-sistema-sacuz\"><div class=\"info info2\" style=\"padding-left: 0px;\">");
         AV20RECU_NOMBRE = AV33WEBSESSION.Get("SES_CODIGO_MODULO_DES");
         if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV20RECU_NOMBRE)) )
         {
            AddTexthtml( "MODULO: "+StringUtil.Upper( AV20RECU_NOMBRE));
         }
         else
         {
            AddTexthtml( "--");
         }
         AddTexthtml( "         \t</div></div>");
         AddTexthtml( "         <!-- sidebar menu: : style can be found in sidebar.less -->");
         AddTexthtml( "         <ul class=\"sidebar-menu\">");
         AddTexthtml( "         <li class=\"header\">Navegacion Principal</li>");
         // The menu is built for the module code currently in the session. The value is also
         // assigned to the client before and after the call.
         AV19RECU_ID = AV33WEBSESSION.Get("SES_CODIGO_MODULO");
         AssignAttri("", true, "AV19RECU_ID", AV19RECU_ID);
         new prc_seg_gxmenu(context ).execute(  AV19RECU_ID,  1, out  AV31VAR_HIJOS, out  AV32VAR_HTML) ;
         AssignAttri("", true, "AV19RECU_ID", AV19RECU_ID);
         AddTexthtml( AV32VAR_HTML);
         AddTexthtml( "         <li class=\"Class_CerrarSesion\" ><a href=\""+formatLink("wbp_seg_act_cerrar_sesion.aspx") +"\"><i class=\"fa fa-circle-o text-red\"></i> <span>Cerrar Sesión</span><small class=\"label pull-right bg-red\"><i class=\"fa fa-power-off\"></i></small></a></li>");
         AddTexthtml( "         </ul>");
         AddTexthtml( "         </section>");
         AddTexthtml( "         <!-- /.sidebar -->");
         AddTexthtml( "  </aside>");
         AddTexthtml( "  <!-- Content Wrapper. Contains page content -->");
         AddTexthtml( "  <div class=\"content-wrapper\">");
         // This "</div>" closes the content-wrapper div opened at the end of TEXTHTML, and the
         // content placeholder renders between the two labels.
         lblTexthtml2_Caption = "  </div>";
         AssignCaption( lblTexthtml2_Internalname, lblTexthtml2_Caption);
         AddTexthtml2( "  <!-- /.content-wrapper -->");
         AddTexthtml2( "  <footer class=\"main-footer\">");
         AddTexthtml2( "         <div class=\"pull-right hidden-xs\">");
         AddTexthtml2( "         Versión 3.3");
         AddTexthtml2( "         </div>");
         AddTexthtml2( "         © 2018 Empresa Ejemplo SA - Todos los derechos reservados.");
         AddTexthtml2( " </footer>");
         lblAside_conf1_Caption = "";
         AssignCaption( lblAside_conf1_Internalname, lblAside_conf1_Caption);
         lblAside_conf2_Caption = "";
         AssignCaption( lblAside_conf2_Internalname, lblAside_conf2_Caption);
         lblTexthtml3_Caption = " <!-- Control Sidebar -->";
         AssignCaption( lblTexthtml3_Internalname, lblTexthtml3_Caption);
         AddTexthtml3( "           <!-- /.control-sidebar -->");
         AddTexthtml3( "           <!-- Add the sidebars background. This div must be placed");
         AddTexthtml3( "               immediately after the control sidebar -->");
         AddTexthtml3( "         </div>");
         AddTexthtml3( "         <script src=\"static/dist/js/jquery-ui.min.js\"></script>");
         AddTexthtml3( "         <script src=\"static/plugins/slimScroll/jquery.slimscroll.min.js\"></script>");
         AddTexthtml3( "         <script src=\"static/dist/js/app.js\"></script>");
         AddTexthtml3( "         <script src=\"static/dist/js/demo.js\"></script>");
         AV29USUA_TEMA = "MenuGreenBlack";
         // With the fixed nonblank theme, the else branch is taken and tema/MenuGreenBlack.js is
         // loaded, not OnMenu.js.
         if ( String.IsNullOrEmpty(StringUtil.RTrim( AV29USUA_TEMA)) || ( StringUtil.StrCmp(AV29USUA_TEMA, "") == 0 ) )
         {
            AddTexthtml3( "         <script src=\"static/dist/js/OnMenu.js\"></script>");
         }
         else
         {
            AddTexthtml3( "         <script src=\"static/dist/js/tema/"+AV29USUA_TEMA+".js\"></script>");
         }
      }

      /// <summary>
      /// Tracks context changes by asking the client to refresh through ajax.
      /// </summary>
      protected void E130W2( )
      {
         context.DoAjaxRefresh();
      }

      /// <summary>
      /// Opens the calendar configuration in the modal. Cursor 0 looks up the session user's row.
      /// If a row is found the mode is "UPD", otherwise "INS", and AV36GXLvl192 records whether a
      /// row was seen. The ConfiguracionCalendario component is loaded if another one, or none, is
      /// current. It is then prepared with the MPW0010 prefix, the user code, "ACT" and the mode.
      /// </summary>
      protected void E140W2( )
      {
         AV27UseCod = AV33WEBSESSION.Get("SES_CODIGO_USUARIO");
         AssignAttri("", true, "AV27UseCod", AV27UseCod);
         AV26TrnMode = "INS";
         AV36GXLvl192 = 0;
         pr_default.execute(0, new Object[] {AV27UseCod});
         // The loop keeps only the first row and breaks immediately. Status 101 means no row,
         // which leaves the mode as "INS".
         while ( pr_default.getStatus(0) != 101 )
         {
            // The cursor's getResults fills index 0 of these buffers on each fetch, in SELECT
            // order.
            A42ConfSist = H000W2_A42ConfSist[0];
            A41UseCod = H000W2_A41UseCod[0];
            AV36GXLvl192 = 1;
            AV26TrnMode = "UPD";
            break;
         }
         pr_default.close(0);
         if ( AV36GXLvl192 == 0 )
         {
            AV26TrnMode = "INS";
         }
         if ( StringUtil.StrCmp(StringUtil.Lower( WebComp_Wc_Component), StringUtil.Lower( "ConfiguracionCalendario")) != 0 )
         {
            WebComp_Wc = getWebComponent(GetType(), "GeneXus.Programs", "configuracioncalendario", new Object[] {context} );
            WebComp_Wc.ComponentInit();
            WebComp_Wc.Name = "ConfiguracionCalendario";
            WebComp_Wc_Component = "ConfiguracionCalendario";
         }
         if ( StringUtil.Len( WebComp_Wc_Component) != 0 )
         {
            WebComp_Wc.setjustcreated();
            WebComp_Wc.componentprepare(new Object[] {"MPW0010","",AV27UseCod,"ACT",AV26TrnMode});
            WebComp_Wc.componentbind(new Object[] {"","",""});
         }
         // In full ajax mode there is no later WB0W0 pass for the component, so it is drawn here
         // inside its wrapper.
         if ( isFullAjaxMode( ) )
         {
            context.httpAjaxContext.ajax_rspStartCmp("gxHTMLWrpMPW0010");
            WebComp_Wc.componentdraw();
            context.httpAjaxContext.ajax_rspEndCmp();
         }
         // The caption is cleared and then set to the toggle script, so the client sees a change
         // and runs the script even when the same script was sent before.
         lblTxt_scriptmodal_Caption = "";
         AssignCaption( lblTxt_scriptmodal_Internalname, lblTxt_scriptmodal_Caption);
         lblTxt_scriptmodal_Caption = "<script>$('#MPW0010MYMODAL').modal('toggle')</script>";
         AssignCaption( lblTxt_scriptmodal_Internalname, lblTxt_scriptmodal_Caption);
      }

      /// <summary>
      /// Handles a missing session user. The ID_CERRAR_SESION cookie is decrypted and parsed. Only
      /// the value 1 attempts a login with the decrypted ID_USER and ID_CLAVE cookies through
      /// prc_act_login, and a nonzero error code redirects to inicio.aspx. Any other value,
      /// including an unreadable one that parses to 0, redirects straight away. Setting
      /// wjLocDisableFrm to 1 goes with each redirect.
      /// </summary>
      protected void S112( )
      {
         new prc_seg_desencripta_fija(context ).execute(  context.GetCookie( "ID_CERRAR_SESION"), out  GXt_char1) ;
         AV17NoCerrarSesion = (short)(NumberUtil.Val( GXt_char1, "."));
         if ( AV17NoCerrarSesion == 1 )
         {
            new prc_seg_desencripta_fija(context ).execute(  context.GetCookie( "ID_USER"), out  AV30USUA_USUARIO) ;
            new prc_seg_desencripta_fija(context ).execute(  context.GetCookie( "ID_CLAVE"), out  AV28USUA_CLAVE) ;
            new prc_act_login(context ).execute( ref  AV30USUA_USUARIO, ref  AV28USUA_CLAVE, ref  AV17NoCerrarSesion, out  AV5CodError, out  AV16MsgError) ;
            if ( AV5CodError != 0 )
            {
               CallWebObject(formatLink("inicio.aspx") );
               context.wjLocDisableFrm = 1;
            }
         }
         else
         {
            CallWebObject(formatLink("inicio.aspx") );
            context.wjLocDisableFrm = 1;
         }
      }

      protected void nextLoad( )
      {
      }

      protected void E150W2( )
      {
      }

      /// <summary>
      /// Ignores the parameters and just allocates and initialises the page.
      /// </summary>
      public override void setparameters( Object[] obj )
      {
         createObjects();
         initialize();
      }

      /// <summary>
      /// Renders the page in wrapped mode. Messages raised during the run go to LclMsgLst and the
      /// caller's list is restored afterwards. The steps are the same PA0W2, WS0W2, WE0W2 sequence
      /// as webExecute, and an empty string is returned.
      /// </summary>
      public override String getresponse( String sGXDynURL )
      {
         initialize_properties( ) ;
         BackMsgLst = context.GX_msglist;
         context.GX_msglist = LclMsgLst;
         sDynURL = sGXDynURL;
         nGotPars = 1;
         nGXWrapped = 1;
         context.SetWrapped(true);
         PA0W2( ) ;
         WS0W2( ) ;
         WE0W2( ) ;
         cleanup();
         context.SetWrapped(false);
         context.GX_msglist = BackMsgLst;
         return "";
      }

      public void responsestatic( String sGXDynURL )
      {
      }

      public override void master_styles( )
      {
         define_styles( ) ;
      }

      /// <summary>
      /// Adds the message control's stylesheets, the theme stylesheet with a cache token and a
      /// loaded component's themes. It then emits every script queued in Jscriptsrc with a cache
      /// token, where Item takes 1-based indexes from 1 to Count. Output is enabled for SPA while
      /// emitting and disabled again only if it was disabled on entry.
      /// </summary>
      protected void define_styles( )
      {
         AddStyleSheetFile("scaMessage/resources/css/jquery-ui.css", "", false);
         AddStyleSheetFile("scaMessage/resources/css/jquery.pnotify.default.css", "", false);
         AddStyleSheetFile("scaMessage/resources/css/bootstrap-alert.css", "", false);
         AddStyleSheetFile("scaMessage/resources/css/nifty-default.css", "", false);
         AddStyleSheetFile("scaMessage/resources/css/nifty-component.css", "", false);
         AddThemeStyleSheetFile("", context.GetTheme( )+".css", "?"+GetCacheInvalidationToken( ));
         if ( ! ( WebComp_Wc == null ) )
         {
            if ( StringUtil.Len( WebComp_Wc_Component) != 0 )
            {
               WebComp_Wc.componentthemes();
            }
         }
         bool outputEnabled = isOutputEnabled( );
         if ( context.isSpaRequest( ) )
         {
            enableOutput();
         }
         GXWebForm currentForm = ( getDataAreaObject() == null ? Form : getDataAreaObject().GetForm() );
         idxLst = 1;
         while ( idxLst <= currentForm.Jscriptsrc.Count )
         {
            context.AddJavascriptSource(StringUtil.RTrim( currentForm.Jscriptsrc.Item(idxLst)), "?202081212363676", true, true);
            idxLst = idxLst+1;
         }
         if ( ! outputEnabled )
         {
            if ( context.isSpaRequest( ) )
            {
               disableOutput();
            }
         }
      }

      /// <summary>
      /// Registers the page script and the message-control scripts, the same set that
      /// RenderHtmlCloseForm0W2 adds.
      /// </summary>
      protected void include_jscripts( )
      {
         context.AddJavascriptSource("mpg_seg_nuevo.js", "?202081212363676", false, true);
         context.AddJavascriptSource("Shared/jqueryui/jquery-ui-1.9.1.js", "", false, true);
         context.AddJavascriptSource("scaMessage/resources/js/jquery.pnotify.min.js", "", false, true);
         context.AddJavascriptSource("scaMessage/resources/js/classie.js", "", false, true);
         context.AddJavascriptSource("scaMessage/scaMessageRender.js", "", false, true);
      }

      protected void init_web_controls( )
      {
      }

      /// <summary>
      /// The _MPAGE suffix separates master controls from content-page controls. These names must
      /// match those used in the hidden fields and in InitializeDynEvents.
      /// </summary>
      protected void init_default_properties( )
      {
         lblTexthtml_Internalname = "TEXTHTML_MPAGE";
         lblTexthtml2_Internalname = "TEXTHTML2_MPAGE";
         lblAside_conf1_Internalname = "ASIDE_CONF1_MPAGE";
         lblAside_conf2_Internalname = "ASIDE_CONF2_MPAGE";
         lblTexthtml3_Internalname = "TEXTHTML3_MPAGE";
         Scamessage1_Internalname = "SCAMESSAGE1_MPAGE";
         lblBtnconfiguracion_Internalname = "BTNCONFIGURACION_MPAGE";
         lblTxt_scriptmodal_Internalname = "TXT_SCRIPTMODAL_MPAGE";
         (getDataAreaObject() == null ? Form : getDataAreaObject().GetForm()).Internalname = "FORM_MPAGE";
      }

      /// <summary>
      /// The bracketed captions are placeholders that S122 and E110W2 replace during the start and
      /// refresh events. The message control defaults to type "bootstrap" with a 3000 delay, and
      /// the content holder is bound to the current content page.
      /// </summary>
      public override void initialize_properties( )
      {
         if ( context.isSpaRequest( ) )
         {
            disableJsOutput();
         }
         init_default_properties( ) ;
         lblTxt_scriptmodal_Caption = "[txt_scriptModal]";
         lblBtnconfiguracion_Caption = "[Configuracion]";
         lblTexthtml3_Caption = "[Contenido3]";
         lblAside_conf2_Caption = "[aside_conf2]";
         lblAside_conf1_Caption = "[aside_conf1]";
         lblTexthtml2_Caption = "[Contenido2]";
         lblTexthtml_Caption = "[Contenido]";
         Scamessage1_Delayuntilclose = 3000;
         Scamessage1_Messagetype = "bootstrap";
         Contentholder.setDataArea(getDataAreaObject());
         if ( context.isSpaRequest( ) )
         {
            enableJsOutput();
         }
      }

      public override bool SupportAjaxEvent( )
      {
         return true ;
      }

      /// <summary>
      /// Tells the client which values to send with and expect from each ajax event. Inputs marked
      /// hsh:true are checked against the gxhash fields. Each event's metadata is split across two
      /// calls: the first opens the object with handler and iparms, and the second appends oparms
      /// and closes it.
      /// </summary>
      public override void InitializeDynEvents( )
      {
         setEventMetadata("REFRESH_MPAGE","{handler:'Refresh',iparms:[{av:'A41UseCod',fld:'USECOD_MPAGE',pic:'',hsh:true},{av:'A42ConfSist',fld:'CONFSIST_MPAGE',pic:'',hsh:true}]");
         setEventMetadata("REFRESH_MPAGE",",oparms:[{av:'lblTxt_scriptmodal_Caption',ctrl:'TXT_SCRIPTMODAL_MPAGE',prop:'Caption'},{av:'lblTexthtml_Caption',ctrl:'TEXTHTML_MPAGE',prop:'Caption'},{av:'AV19RECU_ID',fld:'vRECU_ID_MPAGE',pic:'@!'},{av:'lblTexthtml2_Caption',ctrl:'TEXTHTML2_MPAGE',prop:'Caption'},{av:'lblAside_conf1_Caption',ctrl:'ASIDE_CONF1_MPAGE',prop:'Caption'},{av:'lblAside_conf2_Caption',ctrl:'ASIDE_CONF2_MPAGE',prop:'Caption'},{av:'lblTexthtml3_Caption',ctrl:'TEXTHTML3_MPAGE',prop:'Caption'}]}");
         setEventMetadata("REALIZAR CONFIGURACION_MPAGE","{handler:'E140W2',iparms:[{av:'A41UseCod',fld:'USECOD_MPAGE',pic:'',hsh:true},{av:'A42ConfSist',fld:'CONFSIST_MPAGE',pic:'',hsh:true}]");
         setEventMetadata("REALIZAR CONFIGURACION_MPAGE",",oparms:[{av:'AV27UseCod',fld:'vUSECOD_MPAGE',pic:''},{ctrl:'WC_MPAGE'},{av:'lblTxt_scriptmodal_Caption',ctrl:'TXT_SCRIPTMODAL_MPAGE',prop:'Caption'}]}");
         setEventMetadata("TRACKCONTEXT_GX1_MPAGE","{handler:'E130W2',iparms:[{av:'AV19RECU_ID',fld:'vRECU_ID_MPAGE',pic:'@!'}]");
         setEventMetadata("TRACKCONTEXT_GX1_MPAGE",",oparms:[]}");
      }

      /// <summary>
      /// The buffer is always flushed, but connections are closed only when this page created its
      /// own context (IsMain).
      /// </summary>
      public override void cleanup( )
      {
         flushBuffer();
         CloseOpenCursors();
         if ( IsMain )
         {
            context.CloseConnections() ;
         }
      }

      protected void CloseOpenCursors( )
      {
      }

      /// <summary>
      /// Allocates every field to a non-null default. pr_default binds cursor 0 to the H000W2
      /// buffers, in ConfSist then UseCod order. WebComp_Wc starts as a GXNullWebComponent so
      /// component calls made before one is loaded still have an object to act on.
      /// </summary>
      public override void initialize( )
      {
         Contentholder = new GXDataAreaControl();
         A41UseCod = "";
         A42ConfSist = "";
         GXKey = "";
         AV19RECU_ID = "";
         sPrefix = "";
         lblTexthtml_Jsonclick = "";
         lblTexthtml2_Jsonclick = "";
         lblAside_conf1_Jsonclick = "";
         lblAside_conf2_Jsonclick = "";
         lblTexthtml3_Jsonclick = "";
         ucScamessage1 = new GXUserControl();
         lblBtnconfiguracion_Jsonclick = "";
         WebComp_Wc_Component = "";
         OldWc = "";
         lblTxt_scriptmodal_Jsonclick = "";
         sEvt = "";
         EvtGridId = "";
         EvtRowId = "";
         sEvtType = "";
         AV18NOMBRE_USUARIO = "";
         AV33WEBSESSION = context.GetSession();
         AV29USUA_TEMA = "";
         AV20RECU_NOMBRE = "";
         AV32VAR_HTML = "";
         AV27UseCod = "";
         AV26TrnMode = "";
         scmdbuf = "";
         H000W2_A42ConfSist = new String[] {""} ;
         H000W2_A41UseCod = new String[] {""} ;
         AV30USUA_USUARIO = "";
         AV28USUA_CLAVE = "";
         GXt_char1 = "";
         AV16MsgError = "";
         BackMsgLst = new msglist();
         LclMsgLst = new msglist();
         sDynURL = "";
         Form = new GXWebForm();
         // The buffer order here must match getResults, which writes column 1 into the first array
         // and column 2 into the second.
         pr_default = new DataStoreProvider(context, new mpg_seg_nuevo__default(),
            new Object[][] {
                new Object[] {
               H000W2_A42ConfSist, H000W2_A41UseCod
               }
            }
         );
         WebComp_Wc = new GXNullWebComponent();
         /* GeneXus formulas. */
         context.Gx_err = 0 ;
      }

      private short nRcdExists_3 ;
      private short nIsMod_3 ;
      private short initialized ;
      private short GxWebError ;
      private short wbEnd ;
      private short wbStart ;
      private short nCmpId ;
      /// <summary>
      /// Set to 1 once PA0W2 has run, so its setup is not repeated for this instance.
      /// </summary>
      private short nDonePA ;
      private short gxcookieaux ;
      private short AV31VAR_HIJOS ;
      private short AV36GXLvl192 ;
      private short AV17NoCerrarSesion ;
      private short nGotPars ;
      private short nGXWrapped ;
      private int Scamessage1_Delayuntilclose ;
      private int AV5CodError ;
      private int idxLst ;
      private String GXKey ;
      private String Scamessage1_Messagetype ;
      private String sPrefix ;
      private String lblTexthtml_Internalname ;
      private String lblTexthtml_Caption ;
      private String lblTexthtml_Jsonclick ;
      private String lblTexthtml2_Internalname ;
      private String lblTexthtml2_Caption ;
      private String lblTexthtml2_Jsonclick ;
      private String lblAside_conf1_Internalname ;
      private String lblAside_conf1_Caption ;
      private String lblAside_conf1_Jsonclick ;
      private String lblAside_conf2_Internalname ;
      private String lblAside_conf2_Caption ;
      private String lblAside_conf2_Jsonclick ;
      private String lblTexthtml3_Internalname ;
      private String lblTexthtml3_Caption ;
      private String lblTexthtml3_Jsonclick ;
      private String Scamessage1_Internalname ;
      private String lblBtnconfiguracion_Internalname ;
      private String lblBtnconfiguracion_Caption ;
      private String lblBtnconfiguracion_Jsonclick ;
      /// <summary>
      /// Name of the component currently loaded into the MPW0010 container; empty when none is
      /// loaded.
      /// </summary>
      private String WebComp_Wc_Component ;
      /// <summary>
      /// Component name posted back in MPW0010, compared with WebComp_Wc_Component to detect a
      /// change.
      /// </summary>
      private String OldWc ;
      private String lblTxt_scriptmodal_Internalname ;
      private String lblTxt_scriptmodal_Caption ;
      private String lblTxt_scriptmodal_Jsonclick ;
      private String sEvt ;
      private String EvtGridId ;
      private String EvtRowId ;
      private String sEvtType ;
      private String scmdbuf ;
      private String GXt_char1 ;
      private String sDynURL ;
      /// <summary>
      /// True once the frame has been written for this request, so WB0W0 does not write it twice.
      /// </summary>
      private bool wbLoad ;
      private bool Rfr0gs ;
      private bool wbErr ;
      private bool toggleJsOutput ;
      private bool gxdyncontrolsrefreshing ;
      private bool returnInSub ;
      private String AV32VAR_HTML ;
      private String A41UseCod ;
      private String A42ConfSist ;
      private String AV19RECU_ID ;
      private String AV18NOMBRE_USUARIO ;
      private String AV29USUA_TEMA ;
      private String AV20RECU_NOMBRE ;
      private String AV27UseCod ;
      private String AV26TrnMode ;
      private String AV30USUA_USUARIO ;
      private String AV28USUA_CLAVE ;
      private String AV16MsgError ;
      private IGxSession AV33WEBSESSION ;
      private GXWebComponent WebComp_Wc ;
      private GXUserControl ucScamessage1 ;
      private IGxDataStore dsAFPrivado ;
      private IGxDataStore dsDefault ;
      private GXDataAreaControl Contentholder ;
      private IDataStoreProvider pr_default ;
      private String[] H000W2_A42ConfSist ;
      private String[] H000W2_A41UseCod ;
      private msglist BackMsgLst ;
      private msglist LclMsgLst ;
      private GXWebForm Form ;
   }

   /// <summary>
   /// Supplies the query definitions and result mapping that pr_default uses for this page.
   /// </summary>
   public class mpg_seg_nuevo__default : IDataStoreHelper
   {
      public Cursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
       };
      }

      /// <summary>
      /// def is static, so every instance shares the definitions built on first use.
      /// </summary>
      private static CursorDef[] def;
      /// <summary>
      /// Builds the definitions lazily, only when def is still null. The single query takes the
      /// user code as an NVarChar(40) parameter and returns ConfSist and UseCod for at most one
      /// matching row.
      /// </summary>
      private void cursorDefinitions( )
      {
         if ( def == null )
         {
            Object[] prmH000W2;
            prmH000W2 = new Object[] {
            new ParDef("@AV27UseCod",GXType.NVarChar,40,0)
            };
            def= new CursorDef[] {
                new CursorDef("H000W2", "SELECT ConfSist, UseCod FROM ConfiguracionCalendario WHERE UseCod = @AV27UseCod ORDER BY UseCod LIMIT 1",prmH000W2)
            };
         }
      }

      /// <summary>
      /// Copies one fetched row into the buffers that initialize() registered: column 1 (ConfSist)
      /// into buf[0] and column 2 (UseCod) into buf[1], both at index 0. Cursor numbers other than
      /// 0 leave the buffers untouched.
      /// </summary>
      public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
      {
         switch ( cursor )
         {
               case 0 :
                  ((String[]) buf[0])[0] = rslt.getVarchar(1) ;
                  ((String[]) buf[1])[0] = rslt.getVarchar(2) ;
                  return;
         }
      }

   }

}
