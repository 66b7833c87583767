<%-- Stand-in for the website that uses the theme: the plainest page that shows every part of it. --%>
<%@ Page Language="C#" Theme="Preview" %>
<%@ Register TagPrefix="cc1" Namespace="PreviewWebsite" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head runat="server">
	<title>Preview</title>
</head>
<body>
	<form runat="server">
		<div id="header">
			<cc1:TemplatedContent runat="server" SkinID="Top" />
			<asp:Label runat="server" Text="Welcome to the preview" />
		</div>
		<div id="content">
			<p>This is the page's text, with <a href="Default.aspx">a link</a>.</p>
			<table>
				<tr>
					<td><a class="homeButton" href="Default.aspx"></a></td>
					<td><a class="searchButton" href="Default.aspx"></a></td>
				</tr>
			</table>
			<asp:Calendar runat="server" />
		</div>
		<div id="footer">
			<cc1:TemplatedContent runat="server" SkinID="Bottom" />
		</div>
	</form>
</body>
</html>
