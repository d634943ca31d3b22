/*
 * Lets a user view and save one calendar configuration string, keyed by user code, from a modal
 * dialog that sits inside a parent page. The parent first calls componentprepare with the name
 * prefix, user code, action and mode, which loads the stored value when the mode is UPD.
 * componentdraw then writes the dialog, with hidden fields that carry those values back. On a
 * post, componentprocess reads them again from the form under the same prefix and, for the EENTER.
 * event, inserts or updates the row. initialize must run before either entry point, because it
 * builds the cursor provider and its result buffer.
 */
using System;
using System.Net;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Http;
using GeneXus.Utils;
using GeneXus.Application;
using GeneXus.WebControls;
namespace GeneXus.Programs
{
   public class configuracioncalendario : GXWebComponent
   {
      public configuracioncalendario( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      /// <summary>
      /// initialize resets every field and builds pr_default; calling componentprepare or
      /// componentprocess first would leave the E events using a null provider.
      /// </summary>
      public override void ComponentInit( )
      {
         initialize();
      }

      /// <summary>
      /// obj is positional: prefix, subfile prefix, user code, action, mode. sPrefix joins the two
      /// prefixes and is put in front of every form field name this component writes or reads.
      /// </summary>
      public override void componentprepare( Object[] obj )
      {
         sCompPrefix = (String)obj[0];
         sSFPrefix = (String)obj[1];
         sPrefix = sCompPrefix + sSFPrefix;
         AV7UseCod = (String)obj[2];
         AV8Accion = (String)obj[3];
         AV9TrnMode = (String)obj[4];
         E110X2 ();
      }

      /// <summary>
      /// State comes back from the post rather than from the parent: the hidden fields and the
      /// edited text are read under the prefix, so it must be built from the same parts
      /// componentdraw used.
      /// </summary>
      public override void componentprocess( String sPPrefix ,
                                             String sPSFPrefix ,
                                             String sCompEvt )
      {
         sCompPrefix = sPPrefix;
         sSFPrefix = sPSFPrefix;
         sPrefix = sCompPrefix + sSFPrefix;
         AV7UseCod = cgiGet( sPrefix+"vUSECOD");
         AV8Accion = cgiGet( sPrefix+"vACCION");
         AV9TrnMode = cgiGet( sPrefix+"vTRNMODE");
         AV10ConfSist = cgiGet( sPrefix+"vCONFSIST");
         // Only the EENTER. event saves, and wbHandled is set to 1 before the save runs.
         if ( StringUtil.StrCmp(sCompEvt, "EENTER.") == 0 )
         {
            context.wbHandled = 1;
            E120X2 ();
         }
      }

      public override void componentdraw( )
      {
         lblBtnguardar_Internalname = sPrefix+"BTNGUARDAR";
         context.WriteHtmlText( "<div id=\""+sPrefix+"MYMODAL\" class=\"modal fade\" role=\"dialog\">") ;
         context.WriteHtmlText( "<div class=\"modal-dialog\"><div class=\"modal-content\">") ;
         context.WriteHtmlText( "<div class=\"modal-header\"><button type=\"button\" class=\"close\" data-dismiss=\"modal\">&times;</button>") ;
         context.WriteHtmlText( "<h4 class=\"modal-title\">Configuración de Calendarios</h4></div>") ;
         context.WriteHtmlText( "<div class=\"modal-body\">") ;
         // These hidden fields let componentprocess recover the user code, action and mode on the
         // next post; AV10ConfSist travels in the visible text box instead.
         GxWebStd.gx_hidden_field( context, sPrefix+"vUSECOD", AV7UseCod);
         GxWebStd.gx_hidden_field( context, sPrefix+"vACCION", AV8Accion);
         GxWebStd.gx_hidden_field( context, sPrefix+"vTRNMODE", AV9TrnMode);
         context.WriteHtmlText( "<label for=\""+sPrefix+"vCONFSIST\">Configuración</label>") ;
         // The value is HTML-encoded, so a stored configuration that contains quotes or angle
         // brackets stays inside the value attribute.
         context.WriteHtmlText( "<input type=\"text\" class=\"form-control\" id=\""+sPrefix+"vCONFSIST\" name=\""+sPrefix+"vCONFSIST\" value=\""+WebUtility.HtmlEncode( AV10ConfSist)+"\" />") ;
         context.WriteHtmlText( "</div>") ;
         context.WriteHtmlText( "<div class=\"modal-footer\">") ;
         // The click argument names the prefixed EENTER. event, which componentprocess dispatches
         // to E120X2.
         GxWebStd.gx_label_ctrl( context, lblBtnguardar_Internalname, "Guardar", "", "", lblBtnguardar_Jsonclick, "'"+sPrefix+"',false,'"+sPrefix+"EENTER.'", "", "btn btn-primary", 5, "", 1, 1, 1, "HLP_ConfiguracionCalendario.htm");
         context.WriteHtmlText( "</div>") ;
         context.WriteHtmlText( "</div></div></div>") ;
      }

      /// <summary>
      /// Loads the stored configuration for AV7UseCod, only in UPD mode; in any other mode, or when
      /// no row exists, the box starts empty. The loop body runs at most once: it copies the buffer
      /// filled by the cursor's first read and breaks, so it acts as an if.
      /// </summary>
      protected void E110X2( )
      {
         AV10ConfSist = "";
         if ( StringUtil.StrCmp(AV9TrnMode, "UPD") == 0 )
         {
            pr_default.execute(0, new Object[] {AV7UseCod});
            while ( pr_default.getStatus(0) != 101 )
            {
               A42ConfSist = H000X2_A42ConfSist[0];
               AV10ConfSist = A42ConfSist;
               break;
            }
            pr_default.close(0);
         }
      }

      /// <summary>
      /// INS inserts a new row and then switches the mode to UPD, so when the dialog is drawn
      /// afterwards, vTRNMODE carries UPD and a second Guardar updates instead of inserting again.
      /// Any other mode, including an empty one, runs the UPDATE, which changes nothing if the user
      /// has no row.
      /// </summary>
      protected void E120X2( )
      {
         if ( StringUtil.StrCmp(AV9TrnMode, "INS") == 0 )
         {
            // Argument order must match each cursor's ParDef order: the insert takes the user code
            // and then the text, the update takes the text and then the user code.
            pr_default.execute(1, new Object[] {AV7UseCod, AV10ConfSist});
            AV9TrnMode = "UPD";
         }
         else
         {
            pr_default.execute(2, new Object[] {AV10ConfSist, AV7UseCod});
         }
      }

      public void initialize( )
      {
         sCompPrefix = "";
         sSFPrefix = "";
         sPrefix = "";
         AV7UseCod = "";
         AV8Accion = "";
         AV9TrnMode = "";
         AV10ConfSist = "";
         A42ConfSist = "";
         lblBtnguardar_Internalname = "";
         lblBtnguardar_Jsonclick = "";
         H000X2_A42ConfSist = new String[] {""} ;
         // The buffers are given per cursor. The select's single column lands in
         // H000X2_A42ConfSist[0]; the two write cursors return nothing, so their buffers are
         // empty.
         pr_default = new DataStoreProvider(context, new configuracioncalendario__default(),
            new Object[][] {
                new Object[] {
               H000X2_A42ConfSist
               }
               , new Object[] {
               }
               , new Object[] {
               }
            }
         );
      }

      private String sCompPrefix ;
      private String sSFPrefix ;
      private String sPrefix ;
      private String lblBtnguardar_Internalname ;
      private String lblBtnguardar_Jsonclick ;
      private String AV7UseCod ;
      private String AV8Accion ;
      private String AV9TrnMode ;
      private String AV10ConfSist ;
      private String A42ConfSist ;
      private IDataStoreProvider pr_default ;
      private String[] H000X2_A42ConfSist ;
   }

   /// <summary>
   /// Defines three statements by index: 0 reads, 1 inserts, 2 updates. These are the indexes the E
   /// events pass to pr_default.
   /// </summary>
   public class configuracioncalendario__default : IDataStoreHelper
   {
      public Cursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
         ,new UpdateCursor(def[1])
         ,new UpdateCursor(def[2])
       };
      }

      /// <summary>
      /// Static, so the definitions are built once, on first use, and shared by all instances.
      /// </summary>
      private static CursorDef[] def;
      private void cursorDefinitions( )
      {
         if ( def == null )
         {
            Object[] prmH000X2;
            prmH000X2 = new Object[] {
            new ParDef("@AV7UseCod",GXType.NVarChar,40,0)
            };
            Object[] prmH000X3;
            prmH000X3 = new Object[] {
            new ParDef("@AV7UseCod",GXType.NVarChar,40,0) ,
            new ParDef("@AV10ConfSist",GXType.NVarChar,40,0)
            };
            Object[] prmH000X4;
            prmH000X4 = new Object[] {
            new ParDef("@AV10ConfSist",GXType.NVarChar,40,0) ,
            new ParDef("@AV7UseCod",GXType.NVarChar,40,0)
            };
            def= new CursorDef[] {
                new CursorDef("H000X2", "SELECT ConfSist FROM ConfiguracionCalendario WHERE UseCod = @AV7UseCod LIMIT 1",prmH000X2)
               ,new CursorDef("H000X3", "INSERT INTO ConfiguracionCalendario(UseCod, ConfSist) VALUES(@AV7UseCod, @AV10ConfSist)",prmH000X3)
               ,new CursorDef("H000X4", "UPDATE ConfiguracionCalendario SET ConfSist=@AV10ConfSist  WHERE UseCod = @AV7UseCod",prmH000X4)
            };
         }
      }

      public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
      {
         switch ( cursor )
         {
               // Column 1 of the select goes into the only slot of the first buffer; the other
               // cursors produce no rows to copy.
               case 0 :
                  ((String[]) buf[0])[0] = rslt.getVarchar(1) ;
                  return;
         }
      }

   }

}
