using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class navigation_administration : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.Literal litHead;
    protected Telerik.Web.UI.RadCodeBlock RadCodeBlock1;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected Telerik.Web.UI.RadScriptManager RadScriptManager1;
    protected Telerik.Web.UI.RadAjaxManager RadAjaxManager1;
    protected Telerik.Web.UI.RadTreeView RadTreeView1;
    protected Telerik.Web.UI.RadAjaxPanel MainPanel;
    protected System.Web.UI.WebControls.TextBox PasswordResetHome;
    protected System.Web.UI.WebControls.TextBox RemoteSitesHome;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    public navigation_administration()
    {
        this.Load += new EventHandler(Page_Load);
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        if (RadAjaxManager1 != null)
        {
            RadAjaxManager1.AjaxRequest += RadAjaxManager1_AjaxRequest;
        }

        if (RadTreeView1 != null)
        {
            RadTreeView1.NodeExpand += RadTreeView1_NodeExpand;
            RadTreeView1.NodeCollapse += RadTreeView1_NodeCollapse;
        }
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            Passwordstate.Common.QuerySessionStatus(Page.Request.Url.AbsolutePath);

            litHead.Text = System.Environment.NewLine + Passwordstate.Common.ReturnCSSStyling();

            RadTreeView1.FindNodeByText("Passwordstate Administration").Selected = true;

            if (Convert.ToString(Session["UserID"]) != "Passwordstate\\EmergencyAccess")
            {
                Session.Remove("ValidStatus");  // the last request's licence status is not this request's: the role checks below read it
                ShowHideTreeNodes();
                ExpandCollapseNodes();
                EnableDisableResetPortalTreeNodes();
                EnableDisableSiteLocationTreeNodes();
                if (Request.QueryString["SelectNode"] == "PRAdministration")
                {
                    RadTreeView1.FindNodeByValue("3").Selected = true;
                }

                if (Request.QueryString["SelectNode"] == "LicenseInformation")
                {
                    RadTreeView1.FindNodeByValue("PS License Information").Selected = true;
                }
            }
            else
            {
                EnableDisableResetPortalTreeNodes();
                EnableDisableSiteLocationTreeNodes();
                RadTreeView1.FindNodeByText("Passwordstate Administration").Expanded = true;
                RadTreeView1.FindNodeByText("Remote Site Administration").Expanded = true;
                RadTreeView1.FindNodeByText("Password Reset Portal Administration").Expanded = true;
            }
        }
    }

    protected void RadAjaxManager1_AjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
    {
        if (e.Argument == "RefreshAdminTree")
        {
            RadTreeView1.FindNodeByText("Passwordstate Administration").Selected = true;
            RadAjaxManager1.AjaxSettings.AddAjaxSetting(RadAjaxManager1, RadTreeView1);
        }

        if (e.Argument == "Refresh_Licenses")
        {
            Response.Redirect("administration.aspx?SelectNode=LicenseInformation");
        }

        if (e.Argument == "RefreshPR_Administration")
        {
            Response.Redirect("administration.aspx?SelectNode=PRAdministration");
        }
    }

    public void ExpandCollapseNodes()
    {
        DataTable dt = Passwordstate.SecurityAdmin.QueryAdminTreeViewStatus();

        bool PasswordState_Expanded = true;
        bool PasswordResetPortal_Expanded = true;
        bool RemoteSites_Expanded = true;

        if (dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["Node"].ToString() == "1") { PasswordState_Expanded = Convert.ToBoolean(dr["Expanded"]); }
                if (dr["Node"].ToString() == "2") { RemoteSites_Expanded = Convert.ToBoolean(dr["Expanded"]); }
                if (dr["Node"].ToString() == "3") { PasswordResetPortal_Expanded = Convert.ToBoolean(dr["Expanded"]); }
            }
        }

        dt.Dispose();

        RadTreeView1.FindNodeByText("Passwordstate Administration").Expanded = PasswordState_Expanded;
        RadTreeView1.FindNodeByText("Remote Site Administration").Expanded = RemoteSites_Expanded;
        RadTreeView1.FindNodeByText("Password Reset Portal Administration").Expanded = PasswordResetPortal_Expanded;
    }

    public void ShowHideTreeNodes()
    {
        // Passwordstate Administration Nodes
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Account Discovery")) { DisableNode("PS Account Discovery"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Active Directory Domains")) { DisableNode("PS Active Directory Domains"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Auditing")) { DisableNode("PS Auditing"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Auditing Graphs")) { DisableNode("PS Auditing Graphs"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Authorized Web Servers")) { DisableNode("PS Authorized Web Servers"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Backups and Upgrades")) { DisableNode("PS Backups and Upgrades"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Bad Passwords")) { DisableNode("PS Bad Passwords"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Browser Extension Settings")) { DisableNode("PS Browser Extension Settings"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Email Notification Groups")) { DisableNode("PS Email Notification Groups"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Email Templates")) { DisableNode("PS Email Templates"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Emergency Access")) { DisableNode("PS Emergency Access"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Encryption Keys")) { DisableNode("PS Encryption Keys"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Error Console")) { DisableNode("PS Error Console"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Export All Passwords")) { DisableNode("PS Export All Passwords"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Host Types & Operating Systems")) { DisableNode("PS Host Types & Operating Systems"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Images and Account Types")) { DisableNode("PS Images and Account Types"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS License Information")) { DisableNode("PS License Information"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Menu Access")) { DisableNode("PS Menu Access"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Password Folders")) { DisableNode("PS Password Folders"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Password Generator Policies")) { DisableNode("PS Password Generator Policies"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Password Lists")) { DisableNode("PS Password Lists"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Password List Templates")) { DisableNode("PS Password List Templates"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS PowerShell Scripts")) { DisableNode("PS PowerShell Scripts"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Password Strength Policies")) { DisableNode("PS Password Strength Policies"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Privileged Account Credentials")) { DisableNode("PS Privileged Account Credentials"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Reporting")) { DisableNode("PS Reporting"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Security Administrators")) { DisableNode("PS Security Administrators"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS Security Groups")) { DisableNode("PS Security Groups"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS System Settings")) { DisableNode("PS System Settings"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS User Accounts")) { DisableNode("PS User Accounts"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PS User Account Policies")) { DisableNode("PS User Account Policies"); }

        // Remote Site Administration Nodes
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("RS Site Locations")) { DisableNode("RS Site Locations"); }

        // Password Reset Portal Administration Nodes
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PR Active Directory Domains")) { DisableNode("PR Active Directory Domains"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PR Auditing")) { DisableNode("PR Auditing"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PR Auditing Graphs")) { DisableNode("PR Auditing Graphs"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PR Privileged Account Credentials")) { DisableNode("PR Privileged Account Credentials"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PR Reporting")) { DisableNode("PR Reporting"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PR Security Groups")) { DisableNode("PR Security Groups"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PR System Settings")) { DisableNode("PR System Settings"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PR User Account Management")) { DisableNode("PR User Account Management"); }
        if (!Passwordstate.SecurityAdmin.QueryIfSecurityAdminRole("PR Verification Policies")) { DisableNode("PR Verification Policies"); }
    }

    public void EnableDisableResetPortalTreeNodes()
    {
        int Status = PasswordResetPortal.License.ValidateLicenseKey();
        Session["ValidStatus"] = Status;
        PasswordResetHome.Text = "0";

        if (Status == 3)          //Status of 3 = license/subscription invalid/expired
        {
            DisableNode("PR Active Directory Domains");
            DisableNode("PR Auditing");
            DisableNode("PR Auditing Graphs");
            DisableNode("PR Privileged Account Credentials");
            DisableNode("PR Reporting");
            DisableNode("PR Security Groups");
            DisableNode("PR System Settings");
            DisableNode("PR User Account Management");
            DisableNode("PR Verification Policies");
            PasswordResetHome.Text = "3";
        }
        else
        {
            // Status of 4 = License not initialized
            Boolean HasAudit = PasswordResetPortal.Audit.HasAuditing();
            if (!HasAudit)
            {
                DisableNode("PR Active Directory Domains");
                DisableNode("PR Auditing");
                DisableNode("PR Auditing Graphs");
                DisableNode("PR Privileged Account Credentials");
                DisableNode("PR Reporting");
                DisableNode("PR Security Groups");
                DisableNode("PR System Settings");
                DisableNode("PR User Account Management");
                DisableNode("PR Verification Policies");
                PasswordResetHome.Text = "4";
            }
        }
    }

    public void EnableDisableSiteLocationTreeNodes()
    {
        int Status = Passwordstate.License.ValidateRemoteSiteLicenseKey();
        Session["ValidStatus"] = Status;
        RemoteSitesHome.Text = "0";

        if (Status == 4)          // License not initialized
        {
            DisableNode("RS Site Locations");
            RemoteSitesHome.Text = "4";
        }
        if (Status == 3)                // License/subscription invalid/expired
        {
            RemoteSitesHome.Text = "3";
        }
    }

    public void DisableNode(string NodeName)
    {
        RadTreeView1.FindNodeByValue(NodeName).Enabled = false;
        RadTreeView1.FindNodeByValue(NodeName).ForeColor = System.Drawing.Color.DarkGray;
        RadTreeView1.FindNodeByValue(NodeName).Font.Italic = true;

        if (NodeName == "RS Site Locations")
        {
            if (Convert.ToString(Session["ValidStatus"]) == "4") { RadTreeView1.FindNodeByValue(NodeName).ToolTip = "You must click on Remote Site Administration and complete the initial Setup Wizard"; }
            else if (Convert.ToString(Session["ValidStatus"]) == "3") { RadTreeView1.FindNodeByValue(NodeName).ToolTip = "Your subscription to this module has expired, preventing access to these menus"; }
            else { RadTreeView1.FindNodeByValue(NodeName).ToolTip = "You do not have the correct Security Administrator role to access this menu"; }
        }
        else
        {
            if (Convert.ToString(Session["ValidStatus"]) == "4") { RadTreeView1.FindNodeByValue(NodeName).ToolTip = "You must click on Password Reset Portal Administration and complete the initial Setup Wizard"; }
            else if (Convert.ToString(Session["ValidStatus"]) == "3") { RadTreeView1.FindNodeByValue(NodeName).ToolTip = "Your subscription to this module has expired, preventing access to these menus"; }
            else { RadTreeView1.FindNodeByValue(NodeName).ToolTip = "You do not have the correct Security Administrator role to access this menu"; }
        }
    }

    #region Treeview Events

    private void RadTreeView1_NodeCollapse(object sender, Telerik.Web.UI.RadTreeNodeEventArgs e)
    {
        if (!Convert.ToBoolean(Session["PassiveNode"]))
        {
            Passwordstate.SecurityAdmin.UpdateTreeViewExpandStatus(Convert.ToInt32(e.Node.Value), e.Node.Expanded);
        }

        ExpandCollapseNodes();
    }

    private void RadTreeView1_NodeExpand(object sender, Telerik.Web.UI.RadTreeNodeEventArgs e)
    {
        if (!Convert.ToBoolean(Session["PassiveNode"]))
        {
            Passwordstate.SecurityAdmin.UpdateTreeViewExpandStatus(Convert.ToInt32(e.Node.Value), e.Node.Expanded);
        }

        ExpandCollapseNodes();
    }

    #endregion Treeview Events
}
