/*
 * Turns an encrypted text back into plain text with a fixed key held in the code: the input loses
 * its trailing spaces and is passed, with that key, to Crypto.Decrypt64, whose result is the only
 * output.
 */
using System;
using GeneXus.Utils;
using GeneXus.Application;
using GeneXus.Encryption;
namespace GeneXus.Programs
{
   public class prc_seg_desencripta_fija : GXProcedure
   {
      public prc_seg_desencripta_fija( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( String aP0_TextoEncriptado ,
                           out String aP1_TextoDesencriptado )
      {
         this.AV8TextoEncriptado = aP0_TextoEncriptado;
         this.AV9TextoDesencriptado = "" ;
         initialize();
         executePrivate();
         aP1_TextoDesencriptado=this.AV9TextoDesencriptado;
      }

      void executePrivate( )
      {
         AV10LlaveFija = "3F7A1C9E5B2D8046A1E3C5B7D9F02468";
         // RTrim runs first, so an input padded with trailing spaces is passed on the same as one
         // without them.
         AV9TextoDesencriptado = Crypto.Decrypt64( StringUtil.RTrim( AV8TextoEncriptado), AV10LlaveFija);
      }

      public override void initialize( )
      {
         AV10LlaveFija = "";
      }

      private String AV8TextoEncriptado ;
      private String AV9TextoDesencriptado ;
      private String AV10LlaveFija ;
   }

}
