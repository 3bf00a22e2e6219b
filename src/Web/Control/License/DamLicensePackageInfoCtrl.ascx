<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License.DamLicensePackageInfoCtrl" %>
<%@ Register TagPrefix="dam" TagName="DamPackageTargetLicenseListCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/License/DamPackageTargetLicenseListCtrl.ascx" %>
<asp:Label ID="asp_lbltableTitle" runat="server" />
<table id="asp_tblLicenseInfoTable" runat="server">
<tr><td><asp:Label ID="asp_lblLicensePackageNameHeader" runat="server" /></td><td><asp:Label ID="asp_lblLicensePackageName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblLicensePackageIDHeader" runat="server" /></td><td><asp:Label ID="asp_lblLicensePackageID" runat="server" /></td></tr>
</table>
<dam:DamPackageTargetLicenseListCtrl ID="PackageTargetLicenseList" runat="server" />
