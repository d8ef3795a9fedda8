<%@ Page Inherits="ResultAXIS" %>
<html>
<body>
    <div id="divTransactionStatus" runat="server"></div>
</body>
</html>
