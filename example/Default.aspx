<%@ Page Language="C#" %>
<%@ Register TagPrefix="bt" Namespace="BraleTra" Assembly="BraleTra" %>
<script runat="server">
  void Page_Load(object sender, EventArgs e)
  {
    if (IsPostBack)
      Result.Text = "Posted back: " + Edit1.Text + ", " + Date1.Day + "/" + Date1.Month + "/" + Date1.Year +
        ", " + Country1.SelectedItem.Text + ", colour " + System.Drawing.ColorTranslator.ToHtml(Picker1.Color);
  }
</script>
<html>
<head><title>BraleTra example</title></head>
<body>
  <form id="form1" runat="server">
    <p>AdvEdit: <bt:AdvEdit id="Edit1" runat="server" /></p>
    <p>AdvDateEdit: <bt:AdvDateEdit id="Date1" runat="server" /></p>
    <p>CountryComboBox: <bt:CountryComboBox id="Country1" runat="server" /></p>
    <p>ColorPicker: <bt:ColorPicker id="Picker1" runat="server" /></p>
    <p><asp:Button id="Send" runat="server" Text="Send" /></p>
    <p><asp:Label id="Result" runat="server" /></p>
  </form>
</body>
</html>
