/*
 * Renders an editor field for a string value as a text box with jQuery UI autocomplete attached.
 * Execute reads the suggestion source from ViewData["source"] and the field's HTML id from the
 * template prefix, writes the text box, then writes a script. On document ready, that script
 * selects the box by id and class and starts autocomplete against that source.
 */
namespace ASP {
    using System.Data.Entity;
    using System.Web;
    using System.Web.Compilation;
    using System.Web.Configuration;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.Script.Serialization;
    using System.Web.Services;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Optimization;
    using BRARENEX.Web;
    using System.Data.SqlClient;
    
    
    /// <summary>
    /// The page's model is the field's string value, and Model is also passed as the box's value
    /// attribute.
    /// </summary>
    public class _Page_Views_Shared_EditorTemplates_AutoComplete_cshtml : System.Web.Mvc.WebViewPage<string> {
        
        #line hidden
        
        public _Page_Views_Shared_EditorTemplates_AutoComplete_cshtml() {
        }

 
        protected global_asax ApplicationInstance {
            get {
                // This cast throws InvalidCastException if the running application instance is not
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "..\..\Views\Shared\EditorTemplates\AutoComplete.cshtml"
 
    // A missing "source" entry makes the indexer return null, so ToString throws
    // NullReferenceException before any output is written.
    string source = ViewData["source"].ToString();
 

#line default
#line hidden

#line 3 "..\..\Views\Shared\EditorTemplates\AutoComplete.cshtml"
 
    // The id generated from the field prefix (dots and brackets turned into underscores), as the
    // text box gets it, is the element id in the script selector.
    string modelName = ViewData.TemplateInfo.GetFullHtmlFieldId("");
 

#line default
#line hidden
WriteLiteral("\r\n\r\n");

   
#line 6 "..\..\Views\Shared\EditorTemplates\AutoComplete.cshtml"
Write(Html.TextBox("", ViewData.TemplateInfo.FormattedModelValue, new { @class = "form-control auto-complete", value = Model }));

#line default
#line hidden
// The selector matches only an element that has both this id and the auto-complete class given to
// the text box above.
WriteLiteral("\r\n\r\n<script>\r\n    $(function () {\r\n        $(\'#");
            
            #line 9 "..\..\Views\Shared\EditorTemplates\AutoComplete.cshtml"
       Write(modelName);

#line default
#line hidden
WriteLiteral(".auto-complete\').autocomplete({\r\n            source: \"");
            
            #line 10 "..\..\Views\Shared\EditorTemplates\AutoComplete.cshtml"
               // Encoded for a JavaScript string, not for HTML: the script does not decode entities.
               Write(Html.Raw(HttpUtility.JavaScriptStringEncode(source)));

#line default
#line hidden
// With minLength 2, no suggestions are requested until at least two characters are typed.
WriteLiteral(@""",
            minLength: 2,
            select: function( event, ui ) {
             //   alert( ui.item ? ""Selected: "" + ui.item.value + "" aka "" + ui.item.id : ""Nothing selected, input was "" + this.value );
            }
        });
    });
</script>

");
        }
    }
}
