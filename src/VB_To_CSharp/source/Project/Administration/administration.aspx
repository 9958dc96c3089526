<%@ Page Language="C#" AutoEventWireup="false" Src="administration.aspx.cs" Inherits="navigation_administration" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title>Administration</title>
  <asp:Literal ID="litHead" runat="server" />
</head>
<body>
  <form id="form1" runat="server">
  <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />
  <telerik:RadCodeBlock ID="RadCodeBlock1" runat="server" />
  <telerik:RadAjaxManager ID="RadAjaxManager1" runat="server" />
  <telerik:RadAjaxPanel ID="MainPanel" runat="server">
    <telerik:RadTreeView ID="RadTreeView1" runat="server">
      <Nodes>
        <telerik:RadTreeNode Text="Passwordstate Administration" Value="1">
          <Nodes>
            <telerik:RadTreeNode Text="Account Discovery" Value="PS Account Discovery" />
            <telerik:RadTreeNode Text="Active Directory Domains" Value="PS Active Directory Domains" />
            <telerik:RadTreeNode Text="Auditing" Value="PS Auditing" />
            <telerik:RadTreeNode Text="Auditing Graphs" Value="PS Auditing Graphs" />
            <telerik:RadTreeNode Text="Authorized Web Servers" Value="PS Authorized Web Servers" />
            <telerik:RadTreeNode Text="Backups and Upgrades" Value="PS Backups and Upgrades" />
            <telerik:RadTreeNode Text="Bad Passwords" Value="PS Bad Passwords" />
            <telerik:RadTreeNode Text="Browser Extension Settings" Value="PS Browser Extension Settings" />
            <telerik:RadTreeNode Text="Email Notification Groups" Value="PS Email Notification Groups" />
            <telerik:RadTreeNode Text="Email Templates" Value="PS Email Templates" />
            <telerik:RadTreeNode Text="Emergency Access" Value="PS Emergency Access" />
            <telerik:RadTreeNode Text="Encryption Keys" Value="PS Encryption Keys" />
            <telerik:RadTreeNode Text="Error Console" Value="PS Error Console" />
            <telerik:RadTreeNode Text="Export All Passwords" Value="PS Export All Passwords" />
            <telerik:RadTreeNode Text="Host Types & Operating Systems" Value="PS Host Types & Operating Systems" />
            <telerik:RadTreeNode Text="Images and Account Types" Value="PS Images and Account Types" />
            <telerik:RadTreeNode Text="License Information" Value="PS License Information" />
            <telerik:RadTreeNode Text="Menu Access" Value="PS Menu Access" />
            <telerik:RadTreeNode Text="Password Folders" Value="PS Password Folders" />
            <telerik:RadTreeNode Text="Password Generator Policies" Value="PS Password Generator Policies" />
            <telerik:RadTreeNode Text="Password Lists" Value="PS Password Lists" />
            <telerik:RadTreeNode Text="Password List Templates" Value="PS Password List Templates" />
            <telerik:RadTreeNode Text="PowerShell Scripts" Value="PS PowerShell Scripts" />
            <telerik:RadTreeNode Text="Password Strength Policies" Value="PS Password Strength Policies" />
            <telerik:RadTreeNode Text="Privileged Account Credentials" Value="PS Privileged Account Credentials" />
            <telerik:RadTreeNode Text="Reporting" Value="PS Reporting" />
            <telerik:RadTreeNode Text="Security Administrators" Value="PS Security Administrators" />
            <telerik:RadTreeNode Text="Security Groups" Value="PS Security Groups" />
            <telerik:RadTreeNode Text="System Settings" Value="PS System Settings" />
            <telerik:RadTreeNode Text="User Accounts" Value="PS User Accounts" />
            <telerik:RadTreeNode Text="User Account Policies" Value="PS User Account Policies" />
          </Nodes>
        </telerik:RadTreeNode>
        <telerik:RadTreeNode Text="Remote Site Administration" Value="2">
          <Nodes>
            <telerik:RadTreeNode Text="Site Locations" Value="RS Site Locations" />
          </Nodes>
        </telerik:RadTreeNode>
        <telerik:RadTreeNode Text="Password Reset Portal Administration" Value="3">
          <Nodes>
            <telerik:RadTreeNode Text="Active Directory Domains" Value="PR Active Directory Domains" />
            <telerik:RadTreeNode Text="Auditing" Value="PR Auditing" />
            <telerik:RadTreeNode Text="Auditing Graphs" Value="PR Auditing Graphs" />
            <telerik:RadTreeNode Text="Privileged Account Credentials" Value="PR Privileged Account Credentials" />
            <telerik:RadTreeNode Text="Reporting" Value="PR Reporting" />
            <telerik:RadTreeNode Text="Security Groups" Value="PR Security Groups" />
            <telerik:RadTreeNode Text="System Settings" Value="PR System Settings" />
            <telerik:RadTreeNode Text="User Account Management" Value="PR User Account Management" />
            <telerik:RadTreeNode Text="Verification Policies" Value="PR Verification Policies" />
          </Nodes>
        </telerik:RadTreeNode>
      </Nodes>
    </telerik:RadTreeView>
    <asp:TextBox ID="PasswordResetHome" runat="server" style="display:none" />
    <asp:TextBox ID="RemoteSitesHome" runat="server" style="display:none" />
  </telerik:RadAjaxPanel>
  </form>
</body>
</html>
