/*
 * Serves MVC views from view classes compiled into this assembly rather than from .cshtml files on
 * disk. The base VirtualPathProviderViewEngine builds candidate paths from the location formats
 * and asks FileExists about each one. Here that check is whether a matching type exists.
 * CreateView and CreatePartialView wrap the chosen path in a CompiledView. At render time it finds
 * the type again, creates the page and runs it, adding _ViewStart only for full views.
 */
using System;
using System.IO;
using System.Web.Mvc;
using System.Web.WebPages;

namespace BRARENEX.Web
{
    /// <summary>
    /// Finds a view among the application's views compiled ahead of time, by the class name that ASP.NET
    /// gives a view compiled from its virtual path, and renders it: full views under _ViewStart,
    /// partials and editor templates without.
    /// </summary>
    public class CompiledViewEngine : VirtualPathProviderViewEngine
    {
        public CompiledViewEngine()
        {
            // {1} is the controller name and {0} the view name. So View() in
            // ExgMailboxController.MailboxDashboard tries
            // ~/Views/ExgMailbox/MailboxDashboard.cshtml, then
            // ~/Views/Shared/MailboxDashboard.cshtml.
            ViewLocationFormats = new[] { "~/Views/{1}/{0}.cshtml", "~/Views/Shared/{0}.cshtml" };
            // Partials and editor templates are looked up in the same two folders.
            PartialViewLocationFormats = ViewLocationFormats;
            // The area and master-page lists are empty, so the base engine builds no candidate
            // paths for them.
            AreaViewLocationFormats = new string[0];
            AreaPartialViewLocationFormats = new string[0];
            MasterLocationFormats = new string[0];
            AreaMasterLocationFormats = new string[0];
            FileExtensions = new[] { "cshtml" };
        }

        protected override bool FileExists(ControllerContext controllerContext, string virtualPath)
        {
            // No file is read: a path counts as existing only when its compiled class does. A view
            // that has a file but no compiled class is not found, and the next registered engine
            // is asked.
            return ViewType(virtualPath) != null;
        }

        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath)
        {
            // masterPath is not used; true marks a full view, so Render runs _ViewStart before it.
            return new CompiledView(viewPath, true);
        }

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath)
        {
            // False makes the view render without _ViewStart.
            return new CompiledView(partialPath, false);
        }

        /// <summary>
        /// ~/Views/ExgMailbox/MailboxDashboard.cshtml is ASP._Page_Views_ExgMailbox_MailboxDashboard_cshtml.
        /// </summary>
        private static Type ViewType(string virtualPath)
        {
            // Assembly.GetType returns null for an unknown name, and FileExists reads null as
            // absent. Only this assembly is searched, and only slashes and dots are turned into
            // underscores.
            return typeof(CompiledViewEngine).Assembly.GetType(
                "ASP._Page_" + virtualPath.TrimStart('~', '/').Replace('/', '_').Replace('.', '_'));
        }

        /// <summary>
        /// Holds only the path and the full-view flag; each Render creates a fresh page instance.
        /// </summary>
        private class CompiledView : IView
        {
            private readonly string virtualPath;
            private readonly bool isFullView;

            public CompiledView(string virtualPath, bool isFullView)
            {
                this.virtualPath = virtualPath;
                this.isFullView = isFullView;
            }

            public void Render(ViewContext viewContext, TextWriter writer)
            {
                // The type is found again from the path on every render.
                var page = (WebViewPage)Activator.CreateInstance(ViewType(virtualPath));
                page.VirtualPath = virtualPath;
                page.ViewContext = viewContext;
                page.ViewData = viewContext.ViewData;
                // InitHelpers builds the page's Html, Ajax and Url helpers from its ViewContext,
                // so it must run after ViewContext and ViewData are set.
                page.InitHelpers();
                // With a null start page, partials and editor templates render their body alone.
                WebPageRenderingBase startPage = isFullView
                    ? StartPage.GetStartPage(page, "_ViewStart", new[] { "cshtml" })
                    : null;
                // ExecutePageHierarchy runs the start page, if there is one, and then the view,
                // writing the output to the given writer.
                page.ExecutePageHierarchy(new WebPageContext(viewContext.HttpContext, null, null), writer, startPage);
            }
        }
    }
}
