<%@ Control Language="C#" Inherits="Selnevel.ManagementConsole.Plugin.DeviceApplicationManagement.Control.License.DamLicenseInfoCtrl" %>
<%@ Register TagPrefix="dam" TagName="DamLicenseTargetDeviceCtrl" Src="~/Plugin/DeviceApplicationManagement/Control/Device/DamLicenseTargetDeviceCtrl.ascx" %>
<div id="div_errorMessage" runat="server" visible="false"><asp:Label ID="asp_lblErrorMessage" runat="server" /></div>
<asp:Label ID="asp_lbltableTitle" runat="server" />
<table id="asp_tblLicenseInfoTable" runat="server">
<tr><td><asp:Label ID="asp_lblLicenseNameHeader" runat="server" /></td><td><asp:Label ID="asp_lblLicenseName" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblLicenseIDHeader" runat="server" /></td><td><asp:Label ID="asp_lblLicenseID" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblApplicationIDHeader" runat="server" /></td><td><asp:Label ID="asp_lblApplicationID" runat="server" /></td></tr>
<tr><td><asp:Label ID="asp_lblApplicationNameHeader" runat="server" /></td><td id="td_appList" runat="server"></td></tr>
<tr><td><asp:Label ID="asp_lblExpirationDateHeader" runat="server" /></td><td><asp:Label ID="asp_lblExpirationDate" runat="server" /></td></tr>
<tr id="tr_MaximumPrintedImpressions_Color_Large" runat="server"><td><asp:Label ID="asp_lblMaximumPrintedImpressions_Color_LargeHeader" runat="server" /></td><td><asp:Label ID="asp_lblMaximumPrintedImpressions_Color_Large" runat="server" /></td></tr>
<tr id="tr_MaximumPrintedImpressions_Color_Small" runat="server"><td><asp:Label ID="asp_lblMaximumPrintedImpressions_Color_SmallHeader" runat="server" /></td><td><asp:Label ID="asp_lblMaximumPrintedImpressions_Color_Small" runat="server" /></td></tr>
<tr id="tr_MaximumPrintedImpressions_Color" runat="server"><td><asp:Label ID="asp_lblMaximumPrintedImpressions_ColorHeader" runat="server" /></td><td><asp:Label ID="asp_lblMaximumPrintedImpressions_Color" runat="server" /></td></tr>
<tr id="tr_MaximumPrintedImpressions_UniColor_Large" runat="server"><td><asp:Label ID="asp_lblMaximumPrintedImpressions_UniColor_LargeHeader" runat="server" /></td><td><asp:Label ID="asp_lblMaximumPrintedImpressions_UniColor_Large" runat="server" /></td></tr>
<tr id="tr_MaximumPrintedImpressions_UniColor_Small" runat="server"><td><asp:Label ID="asp_lblMaximumPrintedImpressions_UniColor_SmallHeader" runat="server" /></td><td><asp:Label ID="asp_lblMaximumPrintedImpressions_UniColor_Small" runat="server" /></td></tr>
<tr id="tr_MaximumPrintedImpressions_UniColor" runat="server"><td><asp:Label ID="asp_lblMaximumPrintedImpressions_UniColorHeader" runat="server" /></td><td><asp:Label ID="asp_lblMaximumPrintedImpressions_UniColor" runat="server" /></td></tr>
<tr id="tr_MaximumPrintedImpressions_BW_Large" runat="server"><td><asp:Label ID="asp_lblMaximumPrintedImpressions_BW_LargeHeader" runat="server" /></td><td><asp:Label ID="asp_lblMaximumPrintedImpressions_BW_Large" runat="server" /></td></tr>
<tr id="tr_MaximumPrintedImpressions_BW_Small" runat="server"><td><asp:Label ID="asp_lblMaximumPrintedImpressions_BW_SmallHeader" runat="server" /></td><td><asp:Label ID="asp_lblMaximumPrintedImpressions_BW_Small" runat="server" /></td></tr>
<tr id="tr_MaximumPrintedImpressions_BW" runat="server"><td><asp:Label ID="asp_lblMaximumPrintedImpressions_BWHeader" runat="server" /></td><td><asp:Label ID="asp_lblMaximumPrintedImpressions_BW" runat="server" /></td></tr>
<tr id="tr_MaximumPrintedImpressions" runat="server"><td><asp:Label ID="asp_lblMaximumPrintedImpressionsHeader" runat="server" /></td><td><asp:Label ID="asp_lblMaximumPrintedImpressions" runat="server" /></td></tr>
<tr id="tr_MaximumScannedImpressions_Color" runat="server"><td><asp:Label ID="asp_lblMaximumScannedImpressions_ColorHeader" runat="server" /></td><td><asp:Label ID="asp_lblMaximumScannedImpressions_Color" runat="server" /></td></tr>
<tr id="tr_MaximumScannedImpressions_BW" runat="server"><td><asp:Label ID="asp_lblMaximumScannedImpressions_BWHeader" runat="server" /></td><td><asp:Label ID="asp_lblMaximumScannedImpressions_BW" runat="server" /></td></tr>
<tr id="tr_MaximumScannedImpressions" runat="server"><td><asp:Label ID="asp_lblMaximumScannedImpressionsHeader" runat="server" /></td><td><asp:Label ID="asp_lblMaximumScannedImpressions" runat="server" /></td></tr>
<tr id="tr_MaximumColorScan1" runat="server"><td><asp:Label ID="asp_lblMaximumColorScan1Header" runat="server" /></td><td><asp:Label ID="asp_lblMaximumColorScan1" runat="server" /></td></tr>
<tr id="tr_MaximumColorScan2" runat="server"><td><asp:Label ID="asp_lblMaximumColorScan2Header" runat="server" /></td><td><asp:Label ID="asp_lblMaximumColorScan2" runat="server" /></td></tr>
<tr id="tr_MaximumColorScan3" runat="server"><td><asp:Label ID="asp_lblMaximumColorScan3Header" runat="server" /></td><td><asp:Label ID="asp_lblMaximumColorScan3" runat="server" /></td></tr>
<tr id="tr_MaximumColorScan4" runat="server"><td><asp:Label ID="asp_lblMaximumColorScan4Header" runat="server" /></td><td><asp:Label ID="asp_lblMaximumColorScan4" runat="server" /></td></tr>
<tr id="tr_MaximumBWScan1" runat="server"><td><asp:Label ID="asp_lblMaximumBWScan1Header" runat="server" /></td><td><asp:Label ID="asp_lblMaximumBWScan1" runat="server" /></td></tr>
<tr id="tr_MaximumBWScan2" runat="server"><td><asp:Label ID="asp_lblMaximumBWScan2Header" runat="server" /></td><td><asp:Label ID="asp_lblMaximumBWScan2" runat="server" /></td></tr>
<tr id="tr_MaximumBWScan3" runat="server"><td><asp:Label ID="asp_lblMaximumBWScan3Header" runat="server" /></td><td><asp:Label ID="asp_lblMaximumBWScan3" runat="server" /></td></tr>
<tr id="tr_MaximumBWScan4" runat="server"><td><asp:Label ID="asp_lblMaximumBWScan4Header" runat="server" /></td><td><asp:Label ID="asp_lblMaximumBWScan4" runat="server" /></td></tr>
<tr id="tr_FreeRegister1" runat="server"><td><asp:Label ID="asp_lblFreeRegister1Header" runat="server" /></td><td><asp:Label ID="asp_lblFreeRegister1" runat="server" /></td></tr>
<tr id="tr_FreeRegister2" runat="server"><td><asp:Label ID="asp_lblFreeRegister2Header" runat="server" /></td><td><asp:Label ID="asp_lblFreeRegister2" runat="server" /></td></tr>
<tr id="tr_FreeRegister3" runat="server"><td><asp:Label ID="asp_lblFreeRegister3Header" runat="server" /></td><td><asp:Label ID="asp_lblFreeRegister3" runat="server" /></td></tr>
<tr id="tr_FreeRegister4" runat="server"><td><asp:Label ID="asp_lblFreeRegister4Header" runat="server" /></td><td><asp:Label ID="asp_lblFreeRegister4" runat="server" /></td></tr>
<tr id="tr_FreeRegister5" runat="server"><td><asp:Label ID="asp_lblFreeRegister5Header" runat="server" /></td><td><asp:Label ID="asp_lblFreeRegister5" runat="server" /></td></tr>
<tr id="tr_FreeRegister6" runat="server"><td><asp:Label ID="asp_lblFreeRegister6Header" runat="server" /></td><td><asp:Label ID="asp_lblFreeRegister6" runat="server" /></td></tr>
<tr id="tr_FreeRegister7" runat="server"><td><asp:Label ID="asp_lblFreeRegister7Header" runat="server" /></td><td><asp:Label ID="asp_lblFreeRegister7" runat="server" /></td></tr>
<tr id="tr_FreeRegister8" runat="server"><td><asp:Label ID="asp_lblFreeRegister8Header" runat="server" /></td><td><asp:Label ID="asp_lblFreeRegister8" runat="server" /></td></tr>
<tr id="tr_FreeRegister9" runat="server"><td><asp:Label ID="asp_lblFreeRegister9Header" runat="server" /></td><td><asp:Label ID="asp_lblFreeRegister9" runat="server" /></td></tr>
<tr id="tr_FreeRegister10" runat="server"><td><asp:Label ID="asp_lblFreeRegister10Header" runat="server" /></td><td><asp:Label ID="asp_lblFreeRegister10" runat="server" /></td></tr>
<tr id="tr_FreeRegister11" runat="server"><td><asp:Label ID="asp_lblFreeRegister11Header" runat="server" /></td><td><asp:Label ID="asp_lblFreeRegister11" runat="server" /></td></tr>
<tr id="tr_FreeRegister12" runat="server"><td><asp:Label ID="asp_lblFreeRegister12Header" runat="server" /></td><td><asp:Label ID="asp_lblFreeRegister12" runat="server" /></td></tr>
<tr id="targetdev" runat="server"><td><asp:Label ID="asp_lblTargetDeviceHeader" runat="server" /></td><td><asp:Label ID="asp_lblTargetDevice" runat="server" /></td></tr>
</table>
<dam:DamLicenseTargetDeviceCtrl ID="LicenseTargetDeviceCtrl" runat="server" />
