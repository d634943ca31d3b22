/*
 * Builds the sidebar's nested menu HTML from the RECURSO table, whose rows point to their parent
 * through RECU_PADRE. For the given parent id it walks the children in RECU_ID order and calls
 * itself for each one, a level deeper. A child that has children of its own becomes a folder entry
 * that wraps their HTML; a child without any becomes a link to its trimmed URL. Each call creates
 * its own instance and cursor provider, so the parent's open reader is untouched while a child's
 * query runs, and each call returns the count of its direct children along with the HTML.
 */
using System;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Utils;
using GeneXus.Application;
namespace GeneXus.Programs
{
   public class prc_seg_gxmenu : GXProcedure
   {
      public prc_seg_gxmenu( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( String aP0_RECU_ID ,
                           short aP1_Nivel ,
                           out short aP2_Hijos ,
                           out String aP3_HTML )
      {
         this.AV8RECU_ID = aP0_RECU_ID;
         this.AV9Nivel = aP1_Nivel;
         this.AV10Hijos = 0 ;
         this.AV11HTML = "" ;
         initialize();
         executePrivate();
         aP2_Hijos=this.AV10Hijos;
         aP3_HTML=this.AV11HTML;
      }

      /// <summary>
      /// Example: parent P has children A and B, and A has child A1. The call for A finds A1, whose
      /// own call finds nothing, so A1 becomes a link, A's call returns 1 and A becomes a folder
      /// holding A1. B's call returns 0, so B is a link, and the call for P returns Hijos 2. The
      /// RECU_PADRE links must form a tree: a row that is its own ancestor makes the recursion
      /// never end.
      /// </summary>
      void executePrivate( )
      {
         pr_default.execute(0, new Object[] {AV8RECU_ID});
         while ( pr_default.getStatus(0) != 101 )
         {
            A1RECU_ID = P000X2_A1RECU_ID[0];
            A2RECU_NOMBRE = P000X2_A2RECU_NOMBRE[0];
            A4RECU_URL = P000X2_A4RECU_URL[0];
            // Hijos counts direct children only; the counts from deeper calls serve just to choose
            // between folder and link.
            AV10Hijos = (short)(AV10Hijos+1);
            new prc_seg_gxmenu(context ).execute(  A1RECU_ID,  (short)(AV9Nivel+1), out  AV12SubHijos, out  AV13SubHTML) ;
            if ( AV12SubHijos > 0 )
            {
               AV11HTML = AV11HTML + "         <li class=\"treeview\"><a href=\"#\"><i class=\"fa fa-folder\"></i> <span>"+A2RECU_NOMBRE+"</span><i class=\"fa fa-angle-left pull-right\"></i></a>";
               AV11HTML = AV11HTML + "<ul class=\"treeview-menu\">"+AV13SubHTML+"</ul></li>";
            }
            else
            {
               AV11HTML = AV11HTML + "         <li><a href=\""+StringUtil.RTrim( A4RECU_URL)+"\"><i class=\"fa fa-circle-o\"></i> <span>"+A2RECU_NOMBRE+"</span></a></li>";
            }
            // This loop advances the cursor itself and ends when readNext sets status 101.
            pr_default.readNext(0);
         }
         pr_default.close(0);
      }

      public override void initialize( )
      {
         A1RECU_ID = "";
         A2RECU_NOMBRE = "";
         A4RECU_URL = "";
         AV13SubHTML = "";
         P000X2_A1RECU_ID = new String[] {""} ;
         P000X2_A2RECU_NOMBRE = new String[] {""} ;
         P000X2_A4RECU_URL = new String[] {""} ;
         pr_default = new DataStoreProvider(context, new prc_seg_gxmenu__default(),
            new Object[][] {
                new Object[] {
               P000X2_A1RECU_ID, P000X2_A2RECU_NOMBRE, P000X2_A4RECU_URL
               }
            }
         );
      }

      private short AV9Nivel ;
      private short AV10Hijos ;
      private short AV12SubHijos ;
      private String AV8RECU_ID ;
      private String AV11HTML ;
      private String AV13SubHTML ;
      private String A1RECU_ID ;
      private String A2RECU_NOMBRE ;
      private String A4RECU_URL ;
      private IDataStoreProvider pr_default ;
      private String[] P000X2_A1RECU_ID ;
      private String[] P000X2_A2RECU_NOMBRE ;
      private String[] P000X2_A4RECU_URL ;
   }

   public class prc_seg_gxmenu__default : IDataStoreHelper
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
            Object[] prmP000X2;
            prmP000X2 = new Object[] {
            new ParDef("@AV8RECU_ID",GXType.NVarChar,40,0)
            };
            def= new CursorDef[] {
                new CursorDef("P000X2", "SELECT RECU_ID, RECU_NOMBRE, RECU_URL FROM RECURSO WHERE RECU_PADRE = @AV8RECU_ID ORDER BY RECU_ID",prmP000X2)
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
