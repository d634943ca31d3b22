/*
 * Builds the HTML of the page's top bar as one string: a logo link, a sidebar toggle and a user
 * menu that shows the name stored under SES_NOMBRE_USUARIO in the web session. initialize must run
 * before executePrivate, because it fetches the session the user menu reads; execute does both and
 * returns the string.
 */
using System;
using GeneXus.Application;
using GeneXus.Http.Client;
namespace GeneXus.Programs
{
   public class prc_seg_getheader : GXProcedure
   {
      public prc_seg_getheader( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( out String aP0_HTML )
      {
         this.AV8HTML = "" ;
         initialize();
         executePrivate();
         aP0_HTML=this.AV8HTML;
      }

      void executePrivate( )
      {
         AV8HTML = AV8HTML + "  <header class=\"main-header\">";
         AV8HTML = AV8HTML + "         <a href=\"#\" class=\"logo\"><span class=\"logo-mini\"><b>B</b>O</span><span class=\"logo-lg\"><b>Back</b> Office</span></a>";
         AV8HTML = AV8HTML + "         <nav class=\"navbar navbar-static-top\" role=\"navigation\">";
         AV8HTML = AV8HTML + "         <a href=\"#\" class=\"sidebar-toggle\" data-toggle=\"offcanvas\" role=\"button\"><span class=\"sr-only\">Toggle navigation</span></a>";
         AV8HTML = AV8HTML + "         <div class=\"navbar-custom-menu\"><ul class=\"nav navbar-nav\">";
         // The name is the one prc_act_login stores on a successful login, and it is inserted as
         // it is.
         AV8HTML = AV8HTML + "         <li class=\"dropdown user user-menu\"><a href=\"#\" class=\"dropdown-toggle\" data-toggle=\"dropdown\"><i class=\"fa fa-user\"></i> <span class=\"hidden-xs\">"+AV9WEBSESSION.Get("SES_NOMBRE_USUARIO")+"</span></a></li>";
         AV8HTML = AV8HTML + "         </ul></div>";
         AV8HTML = AV8HTML + "         </nav>";
         AV8HTML = AV8HTML + "  </header>";
      }

      public override void initialize( )
      {
         AV9WEBSESSION = context.GetSession();
      }

      private String AV8HTML ;
      private IGxSession AV9WEBSESSION ;
   }

}
