/*
 * Renders an HTML dashboard for one Exchange mailbox from an ExchangeMailboxDashboardModel:
 * breadcrumbs, a summary table, a statistics panel, vertical tabs with matching content panes, two
 * hidden popover forms and an inline script. Execute writes the page top to bottom through
 * WriteLiteral and Write, using small helpers for repeated markup, localized text and widget URLs.
 * Per-tab ViewBag flags decide which tabs and panes appear. The running values tabClass and
 * paneClass make sure only the first tab shown and the first pane written are marked active.
 * WriteScript runs last and wires the change-password and photo popovers, the statistics refresh,
 * the tab reload and the first-tab load to server endpoints by mailbox id.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using HC.Web.Common;
using HC.Web.Models.Exchange;

namespace ASP
{
    /// <summary>
    /// Typed to ExchangeMailboxDashboardModel: MailboxDetails, MailboxId and PhotoModel are read,
    /// and Title and BredCrums are set on the model before any markup is written.
    /// </summary>
    public class _Page_Views_ExgMailbox_MailboxDashboard_cshtml : WebViewPage<ExchangeMailboxDashboardModel>
    {
        /// <summary>
        /// Compared with details.MailboxType by ordinal, case-sensitive string equality, so a value
        /// such as "LinkedMailbox" is treated as not linked. Such a mailbox keeps its Change link
        /// and can show the Login column.
        /// </summary>
        private const string LinkedMailboxType = "linkedmailbox";
        /// <summary>
        /// The first pane written gets ActivePaneClass. Later panes get InactivePaneClass when
        /// paneClass is passed directly, and FadePaneClass when they go through TakePaneClass or
        /// are written with it outright, as MailboxImportPst is.
        /// </summary>
        private const string ActivePaneClass = "tab-pane active";
        private const string InactivePaneClass = "tab-pane";
        private const string FadePaneClass = "tab-pane fade";

        /// <summary>
        /// Prefix written before each tab and pane line so the markup from WriteTab and WritePane
        /// lines up with the surrounding literal HTML; it changes only whitespace.
        /// </summary>
        private const string TabIndent = "                                            ";

        public override void Execute()
        {
            // Every section below reads this one details object, and OrganizationMSOLId is read
            // from it first, so a null MailboxDetails fails before any output is written.
            var details = Model.MailboxDetails;

            Model.Title = T("mailbox-dashboard", "MailboxDashboard");
            // A non-empty MSOL id selects the Office 365 breadcrumb trail; the same check later
            // hides the database row and the auto-reply tab and pane.
            if (!string.IsNullOrEmpty(details.OrganizationMSOLId))
            {
                // Breadcrumb entries are raw HTML strings: the two middle ones are anchors built
                // with Url.Action, and the Users link carries organizationId and organizationName
                // as route values.
                Model.BredCrums = new List<string>
                {
                    T("mailbox-dashboard", "Provisioning"),
                    "<a href=\"" + Url.Action("index", "Office365Organization") + "\" class=\"right-pan font\">" + T("mailbox-dashboard", "Office365Customers") + "</a>",
                    "<a href=\"" + Url.Action("index", "Office365User", new { organizationId = details.OrganizationId, organizationName = details.OrganizationName }) + "\" class=\"right-pan font\">" + T("mailbox-dashboard", "Users") + "</a>",
                    T("mailbox-dashboard", "Dashboard")
                };
            }
            else
            {
                // The trail without an MSOL id takes its first two labels from list-exgmailboxes
                // keys. It links back to the organization list and to that organization's mailbox
                // list by organizationId.
                Model.BredCrums = new List<string>
                {
                    T("list-exgmailboxes", "Provisioning"),
                    "<a href=\"" + Url.Action("index", "Organizations") + "\" class=\"right-pan font\">" + T("list-exgmailboxes", "Quick-Link3-list-organizations") + "</a>",
                    "<a href=\"" + Url.Action("index", "ExgMailbox", new { organizationId = details.OrganizationId }) + "\" class=\"right-pan font\">" + T("edit-mailbox", "Mailboxes") + "</a>",
                    T("mailbox-dashboard", "Dashboard")
                };
            }

            ViewBag.HideIbox = true;
            // Each flag is unboxed from the dynamic ViewBag, so the caller must set all fourteen
            // as bools. A missing entry comes back as null, and the cast throws instead of
            // defaulting to false.
            bool showGeneralProperties = (bool)ViewBag.ShowGeneralPropertiesTab;
            bool showAdvancedProperties = (bool)ViewBag.ShowAdvancedPropertiesTab;
            bool showEmailSignature = (bool)ViewBag.ShowEmailSignatureTab;
            bool showMailboxDetails = (bool)ViewBag.ShowExgMailboxDetailsTab;
            bool showSendOnBehalf = (bool)ViewBag.ShowSendOnBehalfUsersTab;
            bool showFullAccess = (bool)ViewBag.ShowFullAccessPermissionTab;
            bool showSendAs = (bool)ViewBag.ShowSendAsPermissionTab;
            bool showAcceptedSenders = (bool)ViewBag.ShowAcceptedSendersTab;
            bool showRejectedSenders = (bool)ViewBag.ShowRejectedSendersTab;
            bool showForwarding = (bool)ViewBag.ShowForwardingAddressTab;
            bool showAutoReply = (bool)ViewBag.ShowAutoReplyConfigurationTab;
            bool showArchive = (bool)ViewBag.ShowArchiveMailboxSettingsTab;
            bool showPst = (bool)ViewBag.ShowPstQueuedOpTab;
            bool showAccountExpiry = (bool)ViewBag.ShowAccountExpiryDateTab;

            // Both start as active and are cleared after the first shown tab and pane. Example:
            // with General hidden and Advanced shown, SAdvancedProperties123456 gets both the
            // active tab and the active pane.
            string tabClass = "active";
            string paneClass = ActivePaneClass;

            // The defaults describe a disabled feature with an Enable action and a red label. Each
            // flag below flips all three, so the link text always offers the opposite of the shown
            // state.
            string activeSyncStatus = T("mailbox-dashboard", "Disabled");
            string activeSyncAction = T("mailbox-dashboard", "Enable");
            string activeSyncLabel = "label-danger";
            string litigationStatus = T("mailbox-dashboard", "Disabled");
            string litigationAction = T("mailbox-dashboard", "Enable");
            string litigationLabel = "label-danger";
            if (details.ActiveSync)
            {
                activeSyncStatus = T("mailbox-dashboard", "Enabled");
                activeSyncAction = T("mailbox-dashboard", "Disable");
                activeSyncLabel = "label-primary";
            }
            if (details.MailboxLitigationHoldEnabled)
            {
                litigationStatus = T("mailbox-dashboard", "Enabled");
                litigationAction = T("mailbox-dashboard", "Disable");
                litigationLabel = "label-primary";
            }

            // Convert.ToBase64String throws on a null array, so PhotoModel and its PictuureBytes
            // must be set. The data URL built here is reused for the thumbnail, the popup image
            // and the popup's zoom attribute.
            string photoSource = string.Format("data:image;base64, {0}", Convert.ToBase64String(Model.PhotoModel.PictuureBytes));

            // Mailbox summary
            WriteLiteral("\r\n\r\n<div class=\"row\">\r\n    <div class=\"col-lg-8\">\r\n        <div class=\"ibox float-e-margins Dashboard-table-padding\">\r\n            <div class=\"ibox-title ibox-title-margin\">\r\n                <small style=\"margin-top: 0px; margin-bottom: 60px;\">\r\n                    <button data-placement=\"top\" class=\"btn btn-primary btn-xs pull-right right-pan popover2\" id=\"changepasswordpopover\" onclick=\"OpenPopover()\" data-toggle=\"popover\" data-container=\"body\" type=\"button\" data-html=\"true\" href=\"javascript:void(0);\"><i class=\"fa fa-lock\"></i> &nbsp;");
            // Write HTML-encodes its argument while WriteLiteral emits text as is, so the
            // localized text and model values below are encoded unless they are wrapped in
            // Html.Raw.
            Write(T("mailbox-dashboard", "ChangePassword"));
            WriteLiteral("</button>\r\n                </small>\r\n                <h2 class=\"font-bold\">\r\n                    <span>\r\n                        <img id=\"image-profile\" class=\"img-rounded popover2\" height=\"32\" width=\"32\"");
            // WriteAttributeValue supplies its own leading space and quotes, which is why the
            // literal before it ends without a trailing space.
            WriteAttributeValue("src", photoSource);
            WriteLiteral(" onclick=\"ShowPhotoPopOver()\" data-toggle=\"popover\" data-container=\"body\" type=\"button\" data-html=\"true\" href=\"javascript:void(0);\"/>\r\n                    </span>\r\n                    ");
            Write(details.DisplayName);
            WriteLiteral("\r\n                </h2>\r\n\r\n                <span id=\"\">&nbsp; ");
            Write(details.EmailAddress);
            WriteLiteral(" </span>\r\n\r\n            </div>\r\n");

            // showLogin and showLinkedMaster can't both be true, since one requires a non-linked
            // mailbox and the other a linked one, so at most one of those two columns appears.
            bool hasSubOu = !string.IsNullOrEmpty(details.SubOU);
            bool isLinkedMailbox = details.MailboxType == LinkedMailboxType;
            bool showLogin = !string.IsNullOrEmpty(details.SAMAccount) && !isLinkedMailbox;
            bool showLinkedMaster = !string.IsNullOrEmpty(details.LinkedMasterAccount) && isLinkedMailbox;

            // Counts the header cells: four fixed ones (type, organization, litigation hold,
            // ActiveSync) plus one per optional column. Example: a SubOU with a non-linked mailbox
            // that has a SAM account gives 6. The database row uses this count as its colspan.
            int columnCount = 4;
            WriteLiteral("\r\n            <div class=\"ibox-content table-responsive\">\r\n                <table class=\"table table-bordered Dashboard-table\">\r\n                    <thead>\r\n                    <tr>\r\n                        <th>");
            Write(T("mailbox-dashboard", "MailboxType"));
            WriteLiteral("</th>\r\n                        <th>");
            Write(T("mailbox-dashboard", "Organization"));
            WriteLiteral("</th>\r\n");
            if (hasSubOu)
            {
                columnCount++;
                WriteLiteral("                            <th>");
                Write(T("mailbox-dashboard", "OrganizationalUnit"));
                WriteLiteral("</th>\r\n");
            }
            WriteLiteral("                        ");
            if (showLogin)
            {
                columnCount++;
                WriteLiteral("                                <th>");
                Write(T("mailbox-dashboard", "Login"));
                WriteLiteral("</th>\r\n");
            }
            WriteLiteral("                        ");
            if (showLinkedMaster)
            {
                columnCount++;
                WriteLiteral("                                <th>");
                Write(T("mailbox-dashboard", "LinkedMasterAccount"));
                WriteLiteral("</th>\r\n");
            }
            WriteLiteral("                        <th>");
            Write(T("mailbox-dashboard", "LitigationHold"));
            WriteLiteral("</th>\r\n                        <th>");
            Write(T("mailbox-dashboard", "ActiveSync"));
            WriteLiteral("</th>\r\n                    </tr>\r\n                    </thead>\r\n                    <tbody>\r\n                    <tr>\r\n");

            // The hidden input with id MailboxType carries the raw type value, which
            // changeMailboxType in the script reads back by that id. A null type omits the value
            // attribute entirely.
            WriteLiteral("                            <td id=\"mailbox-type-row\"><input type=\"hidden\" name=\"MailboxType\" id=\"MailboxType\"");
            WriteAttributeValue("value", details.MailboxType);
            WriteLiteral("/>\r\n                                ");
            // MailboxTypeDisplay is written unencoded through Html.Raw, so any markup it holds is
            // rendered as HTML.
            Write(Html.Raw(details.MailboxTypeDisplay));
            // Linked mailboxes get no Change link. Other mailboxes get one that passes MailboxId
            // to the script's changeMailboxType.
            if (isLinkedMailbox)
            {
                WriteLiteral("&nbsp;&nbsp;&nbsp;</td>\r\n");
            }
            else
            {
                WriteLiteral("&nbsp;&nbsp;&nbsp;\r\n                                <a href=\"javascript:void(0)\" onclick=\"changeMailboxType(");
                Write(Model.MailboxId);
                WriteLiteral(")\">");
                Write(T("mailbox-dashboard", "Change"));
                WriteLiteral("</a></td>\r\n");
            }

            WriteLiteral("                        \r\n                        <td>");
            Write(details.OrganizationName);
            WriteLiteral("</td>\r\n");
            // The body cells follow the same conditions and order as the header cells, which keeps
            // each value under its heading and the row width equal to columnCount.
            if (hasSubOu)
            {
                WriteLiteral("                            <td>");
                Write(details.SubOU);
                WriteLiteral("</td>\r\n");
            }
            WriteLiteral("                        ");
            if (showLogin)
            {
                WriteLiteral("                                <td>");
                Write(details.SAMAccount);
                WriteLiteral("</td>\r\n");
            }
            WriteLiteral("                        ");
            if (showLinkedMaster)
            {
                WriteLiteral("                                <td>");
                Write(details.LinkedMasterAccount);
                WriteLiteral("</td>\r\n");
            }

            // Label class and text come from the litigation values set near the top. The link text
            // offers the opposite action, and the link calls ExgMailbox.EditLitigationHold with
            // MailboxId.
            WriteLiteral("                        <td>\r\n                            <span class=\"label ");
            Write(litigationLabel);
            WriteLiteral("\" id=\"LitigationStatus\">");
            Write(litigationStatus);
            WriteLiteral("</span> <span id=\"\">&nbsp;<br/><a href=\"javascript:void(0);\" onclick=\"ExgMailbox.EditLitigationHold(");
            Write(Model.MailboxId);
            WriteLiteral(");\">");
            Write(litigationAction);
            WriteLiteral("</a> </span>\r\n                        </td>\r\n                        <td>\r\n                            <span class=\"label ");
            Write(activeSyncLabel);
            WriteLiteral("\" id=\"ActiveSyncStatus\">");
            Write(activeSyncStatus);
            // The ActiveSync link carries the mailbox id, display name, server role id and
            // organization name as data attributes, and passes only its own element id, async, to
            // ExgMailbox.ASyncSettings.
            WriteLiteral("</span> <span id=\"\">&nbsp;<br/><a href=\"javascript:void(0);\" id=\"async\" data-id=\"");
            Write(Model.MailboxId);
            WriteLiteral("\" data-displayname=\"");
            Write(details.DisplayName);
            WriteLiteral("\" data-serverroleid=\"");
            Write(details.ServerRoleId);
            WriteLiteral("\" data-organizationname=\"");
            Write(details.OrganizationName);
            WriteLiteral("\" onclick=\"ExgMailbox.ASyncSettings('async');\">");
            Write(activeSyncAction);
            WriteLiteral("</a> </span>\r\n                        </td>\r\n\r\n                    </tr>\r\n");

            if (string.IsNullOrEmpty(details.OrganizationMSOLId))
            {
                WriteLiteral("                        <tr>\r\n                            <td colspan=\"");
                Write(columnCount);
                WriteLiteral("\" style=\"text-align: left !important;\">\r\n                                <strong>");
                Write(T("mailbox-dashboard", "MailboxDatabase"));
                WriteLiteral(":</strong> <span class=\"mbstats\">");
                Write(details.MailboxDatabase);
                WriteLiteral("</span>\r\n                            </td>\r\n                        </tr>\r\n");
            }
            WriteLiteral("                    </tbody>\r\n                </table>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n");

            // Mailbox statistics
            WriteLiteral("    <div class=\"col-lg-4\">\r\n        <div class=\"ibox-title\">\r\n            <h2 class=\"no-margins\">\r\n                ");
            Write(T("mailbox-dashboard", "MailboxStats"));
            WriteLiteral("\r\n\r\n                <a href=\"#\" onclick=\"LoadMaiboxStats();\">\r\n                    <i class=\"fa fa-refresh refresh\"> </i>\r\n                </a>\r\n\r\n            </h2>\r\n        </div>\r\n        <div class=\"ibox float-e-margins\">\r\n\r\n            <div class=\"ibox-content\">\r\n                <div class=\"row Mailbox-User-Detail-Height\" id=\"mailboxstats\">\r\n                    <div class=\"col-sm-6\">\r\n                        <div>\r\n                            <small>\r\n");
            // These labels get empty value spans, and nothing in this view fills them. When the
            // refresh icon is clicked, LoadMaiboxStats replaces the whole #mailboxstats block with
            // the MailboxStats response.
            WriteStatLine("TotalItems", " <span class=\"mbstats\"></span>");
            WriteStatLine("TotalItemsSize(MB)", " <span class=\"mbstats\"> </span>");
            WriteStatLine("DeletedItems", " <span class=\"mbstats\"></span>");
            WriteStatLine("DeletedItemsSize(MB)", "<span class=\"mbstats\"></span>");
            WriteStatLine("LastLogonTime", " <span class=\"mbstats\"></span>");
            WriteStatLine("LastLogoffTime", " <span class=\"mbstats\"> </span>");
            WriteStatLine("StorageLimitStatus", " <span class=\"mbstats\"></span>");
            WriteStatLine("LastLoggedonUserAccount", "<span class=\"mbstats\"> </span>");
            WriteLiteral("                            </small>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"col-sm-6\">\r\n                        <div class=\"row\">\r\n                            <div class=\"col-sm-12\">\r\n                                <div class=\"ibox-content b-t-none\">\r\n                                    <div>\r\n                                        <ul class=\"stat-list\">\r\n                                            <li>\r\n                                                <strong>");
            Write(T("mailbox-dashboard", "MailboxUsage"));
            WriteLiteral("</strong>\r\n                                                <div class=\"stat-percent\">\r\n                                                    <i class=\"fa fa-percent text-navy\">%</i>\r\n                                                </div>\r\n                                                <div class=\"progress progress-mini\" style=\"width: 100%;\">\r\n                                                    <div class=\"progress-bar\"></div>\r\n                                                </div>\r\n\r\n                                                <h5 class=\"no-margins\"> MB used ");
            Write(T("mailbox-dashboard", "of"));
            WriteLiteral(" </h5>\r\n                                            </li>\r\n                                        </ul>\r\n                                    </div>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n\r\n");

            // Mailbox detail tabs
            WriteLiteral("<div class=\"row\">\r\n    <div class=\"col-lg-12\">\r\n        <div class=\"ibox float-e-margins\">\r\n        <div class=\"ibox-title\">\r\n            <h2>");
            Write(T("edit-mailbox", "MailboxDetails"));
            WriteLiteral("</h2>\r\n            <div class=\"ibox-tools\">\r\n                <a>\r\n                    <i");
            // The reload icon calls reloadTab, which refreshes whichever pane is active at click
            // time rather than a fixed one.
            WriteAttributeValue("title", T("mailbox-dashboard", "reload-tab"));
            WriteLiteral(" class=\"fa fa-refresh\" onclick=\"reloadTab()\"></i>\r\n                </a>        \r\n            </div>\r\n        </div>\r\n           \r\n            <div class=\"ibox-content\" id=\"mailbox-dashboard-tab\">\r\n                <div class=\"row \">\r\n                    <div class=\"col-lg-12\">\r\n                        <div class=\"\">\r\n                            <div class=\"tabs-container left-vertical-tab-dashboard tabs-async\">\r\n                                <div class=\"tabs-left\" id=\"tabs-left\">\r\n                                    <ul class=\"nav nav-tabs\">\r\n");

            if (showGeneralProperties)
            {
                // expanded is true only for this tab; every later call passes false, including
                // when a later tab is the one that receives the active class.
                WriteTab(tabClass, "GeneralProperties", true, T("edit-mailbox", "GeneralProperties"));
                tabClass = "";
            }
            if (showAdvancedProperties)
            {
                WriteTab(tabClass, "SAdvancedProperties123456", false, T("edit-mailbox", "AdvancedProperties"));
                tabClass = "";
            }
            if (showEmailSignature)
            {
                WriteTab(tabClass, "MailboxSignature", false, T("mailbox-dashboard", "MailboxSignature"));
                tabClass = "";
            }
            if (showMailboxDetails)
            {
                WriteTab(tabClass, "PEmailAddress123456", false, T("edit-mailbox", "EmailAddresses"));
                // Membership is always written with an empty class, because Email addresses comes
                // just before it in this pair and takes tabClass.
                WriteTab("", "Membership", false, T("edit-mailbox", "Membership"));
                tabClass = "";
            }
            if (showSendOnBehalf)
            {
                WriteTab(tabClass, "SendOnBehalf", false, T("edit-mailbox", "SendOnBehalf"));
                tabClass = "";
            }
            if (showFullAccess)
            {
                WriteTab(tabClass, "FullAccessPermission", false, T("edit-mailboxsettings", "FullAccessPermissions"));
                tabClass = "";
            }
            if (showSendAs)
            {
                WriteTab(tabClass, "SendAsPermission", false, T("edit-mailboxsettings", "SendAsPermissions"));
                tabClass = "";
            }
            if (showAcceptedSenders)
            {
                WriteTab(tabClass, "AcceptedSenders", false, T("edit-mailboxsettings", "AcceptedSenders"));
                tabClass = "";
            }
            if (showRejectedSenders)
            {
                WriteTab(tabClass, "RejectedSenders", false, T("edit-mailboxsettings", "RejectedSenders"));
                tabClass = "";
            }
            if (showForwarding)
            {
                WriteTab(tabClass, "Forwarding", false, T("edit-mailboxsettings", "Forwarding"));
                tabClass = "";
            }
            // Auto-reply requires no MSOL id, for the tab as for its pane below.
            if (string.IsNullOrEmpty(details.OrganizationMSOLId) && showAutoReply)
            {
                WriteTab(tabClass, "OutOfOffice", false, T("edit-mailboxsettings", "AutoReply"));
                tabClass = "";
            }
            if (showArchive)
            {
                WriteTab(tabClass, "ArchiveMailbox", false, T("mailbox-dashboard", "InPlaceArchive"));
                tabClass = "";
            }
            if (showPst)
            {
                WriteTab(tabClass, "MailboxExportPst", false, T("mailbox-dashboard", "pst-export"));
                // Import always gets an empty class, because Export, written just before it, takes
                // tabClass.
                WriteTab("", "MailboxImportPst", false, T("mailbox-dashboard", "pst-import"));
                tabClass = "";
            }
            if (showAccountExpiry)
            {
                WriteTab(tabClass, "MailboxAccountExpiry", false, T("mailbox-dashboard", "MailboxAccountSettings"));
                tabClass = "";
            }

            // Each tab target above matches a pane id written below under the same condition,
            // which the tab links' href="#..." toggles depend on.
            WriteLiteral("                                       \r\n                                    </ul>\r\n                                    <div id=\"Contents\" class=\"tab-content\">\r\n");

            // Only this pane gets a widget id, genralasyndiv, which the script's
            // general-properties loader fills as soon as the page runs.
            if (showGeneralProperties)
            {
                // Panes are written in the order of the tabs, so the pane marked active (the first
                // one written) is always the active tab's.
                WritePane("GeneralProperties", paneClass, Url.Action("EditUserMailboxGeneralProperties", "ExgMailbox", new { mailboxId = Model.MailboxId }), "genralasyndiv");
                paneClass = InactivePaneClass;
            }
            if (showAdvancedProperties)
            {
                // new { Model.MailboxId } names the route value MailboxId, while most other
                // Url.Action calls pass mailboxId, and WidgetUrl appends ?mailboxId= instead.
                WritePane("SAdvancedProperties123456", paneClass, Url.Action("EditUserMailboxAdvancedProperties", "ExgMailbox", new { Model.MailboxId }), null);
                paneClass = InactivePaneClass;
            }
            if (showEmailSignature)
            {
                // If General and Advanced were both hidden, this pane gets the active class and
                // paneClass becomes inactive. Otherwise it gets the fade class, and paneClass
                // stays inactive.
                WritePane("MailboxSignature", TakePaneClass(ref paneClass), WidgetUrl("EmailSignature"), null);
            }
            if (showMailboxDetails)
            {
                // This pane takes paneClass directly, unlike the signature pane, so it is active
                // only when no earlier pane was written; Membership after it is always inactive.
                WritePane("PEmailAddress123456", paneClass, Url.Action("EditUserMailboxEmailAddresses", "ExgMailbox", new { mailboxId = Model.MailboxId }), null);
                WritePane("Membership", InactivePaneClass, Url.Action("EditUserMailboxMemberShip", "ExgMailbox", new { Model.MailboxId }), null);
                paneClass = InactivePaneClass;
            }
            if (showSendOnBehalf)
            {
                WritePane("SendOnBehalf", paneClass, Url.Action("UserMailboxSendOnBehalf", "ExgMailbox", new { mailboxId = Model.MailboxId }), null);
                paneClass = InactivePaneClass;
            }
            if (showFullAccess)
            {
                WritePane("FullAccessPermission", paneClass, WidgetUrl("UserMailboxFullAccessPermissions"), null);
                paneClass = InactivePaneClass;
            }
            if (showSendAs)
            {
                WritePane("SendAsPermission", paneClass, WidgetUrl("UserMailboxSendAsPermission"), null);
                paneClass = InactivePaneClass;
            }
            if (showAcceptedSenders)
            {
                WritePane("AcceptedSenders", paneClass, WidgetUrl("UserMailboxAcceptedSenders"), null);
                paneClass = InactivePaneClass;
            }
            if (showRejectedSenders)
            {
                // Panes that take the active class through TakePaneClass become active only if no
                // earlier pane took it, and otherwise get the fade class instead of the plain
                // inactive one.
                WritePane("RejectedSenders", TakePaneClass(ref paneClass), WidgetUrl("UserMailboxRejectedSenders"), null);
            }
            if (showForwarding)
            {
                WritePane("Forwarding", paneClass, WidgetUrl("UserMailboxEmailForwarding"), null);
                paneClass = InactivePaneClass;
            }
            if (string.IsNullOrEmpty(details.OrganizationMSOLId) && showAutoReply)
            {
                WritePane("OutOfOffice", paneClass, WidgetUrl("GetMailboxAutoReplySettings"), null);
                paneClass = InactivePaneClass;
            }
            if (showArchive)
            {
                WritePane("ArchiveMailbox", paneClass, Url.Action("ArchvieMbxSettingsWidget", "ExgMailbox", new { mailboxId = Model.MailboxId }), null);
                paneClass = InactivePaneClass;
            }
            if (showPst)
            {
                // Export takes the active class only when it is the first pane written; Import is
                // always written with the fade class.
                WritePane("MailboxExportPst", TakePaneClass(ref paneClass), WidgetUrl("CreateExchangePstExportRequest"), null);
                WritePane("MailboxImportPst", FadePaneClass, WidgetUrl("CreateExchangePstImportRequest"), null);
            }
            if (showAccountExpiry)
            {
                // Example: a page where only showAccountExpiry is set writes this single pane, and
                // it gets tab-pane active.
                WritePane("MailboxAccountExpiry", TakePaneClass(ref paneClass), WidgetUrl("UpdatedMailboxAccountSettings"), null);
            }

            WriteLiteral("                                    </div>\r\n                                </div>\r\n                            </div>\r\n\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

            // Change password popover
            WriteLiteral("<div id=\"mypopovercontent\" class=\" hide \">\r\n\r\n    <form class=\"form-horizontal popover-form-label popover2\" role=\"form\" id=\"websiteDashboardIPs\">\r\n        ");
            // Both popover forms include this hidden MailboxId input; changepassword reads the one
            // inside the visible popover.
            Write(Html.HiddenFor(m => m.MailboxId));
            WriteLiteral("\r\n        <div class=\"form-group\">\r\n            <label class=\"col-sm-5 control-label\">");
            Write(T("edit-mailbox", "Password"));
            WriteLiteral("</label>\r\n            <div class=\"col-sm-7\">\r\n                <input type=\"password\" name=\"Password\" id=\"Password\" value=\"\" class=\"form-control\">\r\n            </div>\r\n        </div>\r\n        <div class=\"form-group\">\r\n            <label class=\"col-sm-5 control-label\">");
            Write(T("edit-mailbox", "Confirm"));
            WriteLiteral("</label>\r\n            <div class=\"col-sm-7\">\r\n                <input type=\"password\" name=\"ConfirmPassword\" id=\"ConfirmPassword\" value=\"\" class=\"form-control\">\r\n            </div>\r\n        </div>\r\n\r\n        <div class=\"form-group\">\r\n            <div class=\"col-sm-12\">\r\n                <button type=\"button\" class=\"btn btn-primary btn-xs pull-right \" onclick=\"changepassword(this);\"><i class=\"fa fa-floppy-o\"></i> &nbsp;");
            Write(T("add-message", "Save"));
            WriteLiteral("</button>\r\n            </div>\r\n        </div>\r\n    </form>\r\n</div>\r\n\r\n");

            // User photo popover
            WriteLiteral("<div id=\"userphotocontent\" class=\" hide \">\r\n\r\n    <form class=\"form-horizontal popover-form-label popover2\" role=\"form\" id=\"userphotoform\">\r\n        ");
            Write(Html.HiddenFor(m => m.MailboxId));
            WriteLiteral("\r\n        <div class=\"form-group\">\r\n            <div class=\"col-sm-8\" style=\"margin-left: 35px;\">\r\n                <span>\r\n                    <img id=\"image-profile-popup\" height=\"240\" width=\"240\" data-zoom-image=\"");
            Write(photoSource);
            WriteLiteral("\" class=\"img-circle m-t-xs\"");
            WriteAttributeValue("src", photoSource);
            WriteLiteral("/>\r\n                </span>\r\n            </div>\r\n        </div>\r\n\r\n        <div class=\"form-group\">\r\n            <div class=\"pull-left\">\r\n                <button type=\"button\" style=\"margin: 10px;\" class=\"btn btn-primary\" onclick=\"choosePhoto();\"><i class=\"fa fa-upload\"></i> &nbsp;");
            Write(T("mailbox-dashboard", "user-photo-upload"));
            WriteLiteral("</button>\r\n            </div>\r\n            <div class=\"pull-right\">\r\n                <button type=\"button\" style=\"margin: 10px;\" class=\"btn btn-white\" onclick=\"RemovePhoto();\"><i class=\"fa fa-ban\"></i> &nbsp;");
            Write(T("mailbox-dashboard", "user-photo-r"));
            WriteLiteral("</button>\r\n            </div>\r\n        </div>\r\n    </form>\r\n</div>\r\n\r\n\r\n");

            // The script is written last because it binds at once to elements written above, such
            // as #changepasswordpopover, #image-profile and #genralasyndiv.
            WriteScript(showGeneralProperties);
        }

        /// <summary>
        /// Writes the inline script. The server inserts the AD-sync flag, localized titles,
        /// MailboxId and the general-properties flag into JavaScript literals between fixed script
        /// chunks.
        /// </summary>
        private void WriteScript(bool showGeneralProperties)
        {
            WriteLiteral("<script>\r\n    var orgAdSyncStatus = '");
            // A bool writes as True or False, so the script compares against the string 'True'.
            // ViewData must hold a bool under IsOrgAdSyncEnabled, or the unboxing cast throws.
            Write((bool)ViewData["IsOrgAdSyncEnabled"]);
            // When sync is on, the change-password button is unbound and disabled, and the popover
            // and photo setup in the else branch does not run.
            WriteLiteral(@"';
    if (orgAdSyncStatus === 'True') {
        $(""#changepasswordpopover"").unbind(""click"");
        $(""#changepasswordpopover"").Disable();
    } else {
        $('#changepasswordpopover').popover({
            html: true,
            title: '");
            Write(T("edit-mailbox", "ChangePassword"));
            // The popover content is a copy of the hidden #mypopovercontent markup, so its inputs
            // exist twice with the same ids. That is why changepassword scopes its lookups to
            // .popover-content.
            WriteLiteral(@"<a class=""close"" href=""#"");"">&times;</a>',
            content: function() {
                return $('#mypopovercontent').html();
            }
        });
        $('#image-profile').css('cursor', 'pointer');
        $(document).click(function(e) {
            if (typeof $(e.target).data('original-title') == 'undefined' &&
                !$(e.target).parents().is('.popover.in') &&
                $(e.target).closest('div.swal2-modal').length == 0 ||
                $(e.target).is('.close')) {
                $('#changepasswordpopover').popover('hide');
                $('#image-profile').popover('hide');
            }
        });

        function RemovePhoto() {
            $('#image-profile').popover('hide');
            Layout.Loading(true);
            $.ajax({
                url: Common.MakeUrl(""ExgMailbox/RemoveUserPhoto""),
                dataType: 'json',
                async: true,
                method: ""POST"",
                data: ""mailboxId="" + ");
            // MailboxId is written as a bare number into the form-encoded body string, for example
            // mailboxId=42.
            Write(Model.MailboxId);
            WriteLiteral(@",
                success: function (data) {
                    $('#image-profile').attr('src', `data:image/png;base64,${data.PictuureBytes}`);
                    $('#image-profile-popup').attr('src', `data:image/png;base64,${data.PictuureBytes}`);
                    Layout.Loading(false);

                },
                error: function (data) {
                    Layout.Loading(false);
                },
            });
        }

        function ShowImagePopiver() {
            $('#image-profile').popover({
                html: true,
                title: '");
            Write(T("mailbox-dashboard", "set-user-photo"));
            WriteLiteral(@"<a class=""close"" href=""#"");"">&times;</a>',

                content: function () {
                    return $('#userphotocontent').html();
                }
            }).addClass('popover2').popover('show');
        }

        function choosePhoto() {
            $('#image-profile').popover('hide');
            var postUrl = window.location.origin + ""/ExgMailbox/BrowseUserPhoto?"";
            postUrl = postUrl + ""&_qv1="" + Base64.Encode(""mailboxId="" + ");
            // Base64.Encode wraps the mailboxId=N pair into the _qv1 query value of the
            // BrowseUserPhoto window that this opens.
            Write(Model.MailboxId);
            WriteLiteral(@");
            window.open(postUrl, ""EVRIDOR"", ""top=200, left=200, width=800, height=410"");
        }

        function ShowPopOver() {
            $('#changepasswordpopover').popover({
                html: true,
                title: '");
            Write(T("mailbox-dashboard", "SelectIPAddress"));
            // The literal that follows includes changepassword. It rejects an empty password, then
            // a missing or mismatched confirmation, before posting mailboxId and newPassword. If
            // IsSuccess is false, ErrorDesc is shown with status 0; otherwise the popover closes
            // and ErrorDesc is shown with status 1.
            WriteLiteral(@"<a class=""close"" href=""#"");"">&times;</a>',

                content: function() {
                    return $('#mypopovercontent').html();
                }
            }).addClass('popover2').popover('show');
        }
        function ShowPhotoPopOver() {
            Layout.Loading(true);
            ShowImagePopiver();
            Layout.Loading(false);
        };
        function OpenPopover() {
            Layout.Loading(true);
            ShowPopOver();
            Layout.Loading(false);
        };

        function changepassword(sender) {

            var newPassword = $('.popover-content #Password').val();
            var confirmPassword = $('.popover-content #ConfirmPassword').val();
            var mailboxId = $('.popover-content #MailboxId').val();
            if (newPassword == null || newPassword == """") {
                Alert.Error(_mailboxPasswordPrompt, function() { $('.popover-content #Password').focus(); });
                return false;
            }
            if (confirmPassword == null || newPassword != confirmPassword) {
                Alert.Error(_mailboxPasswordConfirmPrompt, function() { $('.popover-content #Password').focus(); });
                return false;
            }
            Layout.Loading(true);
            $.ajax({
                url: Common.MakeUrl(""ExgMailbox/ChangeUserMailboxPassword""),
                dataType: 'json',
                async: true,
                method: ""POST"",
                data: { ""mailboxId"": mailboxId, ""newPassword"": newPassword},
                success: function(data) {
                    if (data.IsSuccess == false) {
                        Layout.Loading(false);
                        Layout.ShowMainStatusMsg(0, data.ErrorDesc);
                    } else {
                        Layout.Loading(false);
                        $('#changepasswordpopover').popover('hide');
                        Layout.ShowMainStatusMsg(1, data.ErrorDesc);
                    }
                },
                error: function(data) {
                    Layout.Loading(false);
                    Layout.ShowMainStatusMsg(0, data.ErrorDesc);
                },
            });
        };
    }


    function LoadMaiboxStats() {
        var url = """";
        url = '/ExgMailbox/MailboxStats' + ""?mailboxId="" + '");
            // The stats URL is a fixed root-relative path, unlike the ajax calls, which build
            // their URLs through Common.MakeUrl.
            Write(Model.MailboxId);
            WriteLiteral(@"';
        $(""#mailboxstats"").html(""<div class='laoding-small'/>"").load(url);

    }

    if (""");
            // showGeneralProperties writes as True or False and is uppercased to TRUE for the
            // comparison. When it is true, the general-properties form loads into #genralasyndiv
            // at once.
            Write(showGeneralProperties);
            WriteLiteral(@""".toUpperCase() == ""TRUE"") 
    {
        LoadMaiboxGeneralProperties();

        function LoadMaiboxGeneralProperties() {
            var url = """";
            url = '/ExgMailbox/EditUserMailboxGeneralProperties' + ""?mailboxId="" + '");
            Write(Model.MailboxId);
            // After this value the literal also defines reloadTab and changeMailboxType. reloadTab
            // passes the inner div of the active pane's dashboard-widget to Layout.RefreshWidget.
            // changeMailboxType reads the hidden MailboxType input from the summary table.
            WriteLiteral(@"';
            $(""#genralasyndiv"").html(""<div class='laoding-small'/>"").load(url);
        }
    }
    

    function reloadTab() {
        var tabValue = $('#mailbox-dashboard-tab #Contents div.active > div.panel-body.dashboard-widget > div');
        Layout.RefreshWidget(tabValue, true);
    }


    function changeMailboxType(mailboxId) {
        var mailboxType = $('#MailboxType').val();
        ExgMailbox.ChangeMailboxType(mailboxId, mailboxType);
    }
</script>");
        }

        /// <summary>
        /// Passes the page section and key, together with this view's Html helper, to Localizer.T.
        /// Every label and title on the page goes through here.
        /// </summary>
        private string T(string page, string key)
        {
            return Localizer.T(Html, page, key);
        }

        /// <summary>
        /// Appends the id as a query string rather than a route value. With MailboxId 42 it returns
        /// the ExgMailbox action URL followed by ?mailboxId=42.
        /// </summary>
        private string WidgetUrl(string action)
        {
            return Url.Action(action, "ExgMailbox") + "?mailboxId=" + Model.MailboxId;
        }

        /// <summary>
        /// Hands out the active pane class once; later panes fade in.
        /// </summary>
        private static string TakePaneClass(ref string paneClass)
        {
            // Trace: while paneClass is still active, this returns tab-pane active and sets
            // paneClass to tab-pane. A later call returns tab-pane fade and leaves paneClass
            // unchanged.
            string result = FadePaneClass;
            if (paneClass == ActivePaneClass)
            {
                result = paneClass;
                paneClass = InactivePaneClass;
            }
            return result;
        }

        /// <summary>
        /// Skips the whole attribute on null rather than writing an empty one. A non-null value is
        /// encoded by Write: for example, name src with value x writes  src="x".
        /// </summary>
        private void WriteAttributeValue(string name, object value)
        {
            if (value == null)
                return;
            WriteLiteral(" " + name + "=\"");
            Write(value);
            WriteLiteral("\"");
        }

        /// <summary>
        /// key serves as the localization key, and its translated text becomes the bold label.
        /// valueSpan is appended unencoded after the colon.
        /// </summary>
        private void WriteStatLine(string key, string valueSpan)
        {
            WriteLiteral("                                <strong>");
            Write(T("mailbox-dashboard", key));
            WriteLiteral(":</strong>" + valueSpan + "\r\n                                <br/>\r\n");
        }

        /// <summary>
        /// Only the class and the link text go through Write. target and the aria flag are placed
        /// in the literal, so target must be a plain id that matches a WritePane id.
        /// </summary>
        private void WriteTab(string tabClass, string target, bool expanded, string text)
        {
            WriteLiteral(TabIndent + "<li class=\"");
            Write(tabClass);
            WriteLiteral("\">\r\n" + TabIndent + "    <a data-toggle=\"tab\" href=\"#" + target + "\" aria-expanded=\"" + (expanded ? "true" : "false") + "\">");
            Write(text);
            WriteLiteral("</a>\r\n" + TabIndent + "</li>\r\n");
        }

        /// <summary>
        /// Writes an outer pane div and an empty inner widget div whose data-url holds the content
        /// URL. The inner div gets an id only when widgetId is given.
        /// </summary>
        private void WritePane(string id, string paneClass, string url, string widgetId)
        {
            WriteLiteral(TabIndent + "<div id=\"" + id + "\" class=\"");
            Write(paneClass);
            WriteLiteral("\">\r\n" + TabIndent + "    <div");
            if (widgetId != null)
                WriteLiteral(" id=\"" + widgetId + "\"");
            WriteLiteral(" class=\"panel-body dashboard-widget\" data-url=\"");
            Write(url);
            WriteLiteral("\">\r\n\r\n" + TabIndent + "    </div>\r\n" + TabIndent + "</div>\r\n");
        }
    }
}
