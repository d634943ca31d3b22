/*
 * Checks a user name and password against the USUARIO table and reports the outcome as a code and
 * a message: 1 when no row has that user name, 2 when the stored password differs, 0 on a match.
 * On a match it also writes the user's code and name into the web session, where prc_seg_getheader
 * later reads the name. execute copies the arguments in, runs initialize (which takes the session
 * and builds the cursor) and then executePrivate, and copies the results out; the ref arguments
 * come back as they went in.
 */
using System;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Utils;
using GeneXus.Application;
using GeneXus.Http.Client;
namespace GeneXus.Programs
{
   public class prc_act_login : GXProcedure
   {
      public prc_act_login( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( ref String aP0_USUA_USUARIO ,
                           ref String aP1_USUA_CLAVE ,
                           ref short aP2_NoCerrarSesion ,
                           out int aP3_CodError ,
                           out String aP4_MsgError )
      {
         this.AV8USUA_USUARIO = aP0_USUA_USUARIO;
         this.AV9USUA_CLAVE = aP1_USUA_CLAVE;
         this.AV10NoCerrarSesion = aP2_NoCerrarSesion;
         this.AV11CodError = 0 ;
         this.AV12MsgError = "" ;
         initialize();
         executePrivate();
         aP0_USUA_USUARIO=this.AV8USUA_USUARIO;
         aP1_USUA_CLAVE=this.AV9USUA_CLAVE;
         aP2_NoCerrarSesion=this.AV10NoCerrarSesion;
         aP3_CodError=this.AV11CodError;
         aP4_MsgError=this.AV12MsgError;
      }

      void executePrivate( )
      {
         // The failure outcome is set first, so an empty result, where the loop body never runs,
         // leaves code 1.
         AV11CodError = 1;
         AV12MsgError = "Usuario no existe";
         pr_default.execute(0, new Object[] {AV8USUA_USUARIO});
         // The query has LIMIT 1 and the body ends in break, so at most one row is examined.
         while ( pr_default.getStatus(0) != 101 )
         {
            A1USUA_CODIGO = P000Y2_A1USUA_CODIGO[0];
            A3USUA_CLAVE = P000Y2_A3USUA_CLAVE[0];
            A4USUA_NOMBRE = P000Y2_A4USUA_NOMBRE[0];
            // Example: with stored password "abc", entering "abc" gives code 0 and sets both
            // session keys; entering "abd" gives code 2 and leaves the session as it was, so
            // values from an earlier login stay.
            if ( StringUtil.StrCmp(A3USUA_CLAVE, AV9USUA_CLAVE) == 0 )
            {
               AV11CodError = 0;
               AV12MsgError = "";
               AV13WEBSESSION.Set("SES_CODIGO_USUARIO", A1USUA_CODIGO);
               AV13WEBSESSION.Set("SES_NOMBRE_USUARIO", A4USUA_NOMBRE);
            }
            else
            {
               AV11CodError = 2;
               AV12MsgError = "Clave incorrecta";
            }
            break;
         }
         pr_default.close(0);
      }

      public override void initialize( )
      {
         // The session comes from the context, so the login state lands in the same session object
         // that other procedures of the request read.
         AV13WEBSESSION = context.GetSession();
         A1USUA_CODIGO = "";
         A3USUA_CLAVE = "";
         A4USUA_NOMBRE = "";
         P000Y2_A1USUA_CODIGO = new String[] {""} ;
         P000Y2_A3USUA_CLAVE = new String[] {""} ;
         P000Y2_A4USUA_NOMBRE = new String[] {""} ;
         // There is one buffer per column, in SELECT order; getResults fills them from columns 1
         // to 3.
         pr_default = new DataStoreProvider(context, new prc_act_login__default(),
            new Object[][] {
                new Object[] {
               P000Y2_A1USUA_CODIGO, P000Y2_A3USUA_CLAVE, P000Y2_A4USUA_NOMBRE
               }
            }
         );
      }

      private short AV10NoCerrarSesion ;
      private int AV11CodError ;
      private String AV8USUA_USUARIO ;
      private String AV9USUA_CLAVE ;
      private String AV12MsgError ;
      private String A1USUA_CODIGO ;
      private String A3USUA_CLAVE ;
      private String A4USUA_NOMBRE ;
      private IGxSession AV13WEBSESSION ;
      private IDataStoreProvider pr_default ;
      private String[] P000Y2_A1USUA_CODIGO ;
      private String[] P000Y2_A3USUA_CLAVE ;
      private String[] P000Y2_A4USUA_NOMBRE ;
   }

   public class prc_act_login__default : IDataStoreHelper
   {
      public Cursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
       };
      }

      private static CursorDef[] def;
      private void cursorDefinitions( )
      {
         if ( def == null )
         {
            Object[] prmP000Y2;
            prmP000Y2 = new Object[] {
            new ParDef("@AV8USUA_USUARIO",GXType.NVarChar,40,0)
            };
            // The lookup is by USUA_USUARIO with LIMIT 1; if several rows share a user name, only
            // one of them is checked.
            def= new CursorDef[] {
                new CursorDef("P000Y2", "SELECT USUA_CODIGO, USUA_CLAVE, USUA_NOMBRE FROM USUARIO WHERE USUA_USUARIO = @AV8USUA_USUARIO LIMIT 1",prmP000Y2)
            };
         }
      }

      public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
      {
         switch ( cursor )
         {
               case 0 :
                  ((String[]) buf[0])[0] = rslt.getVarchar(1) ;
                  ((String[]) buf[1])[0] = rslt.getVarchar(2) ;
                  ((String[]) buf[2])[0] = rslt.getVarchar(3) ;
                  return;
         }
      }

   }

}
