<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // Uses the library as a page does: the cached site name and title, and the first page of
    // category 1's articles (empty on a fresh database).
    protected DataTable Articles()
    {
        SolneLia.Web.Site.Article article = new SolneLia.Web.Site.Article();
        article.fk_Category = 1;
        article.Title = "";
        return article.GetDataSet(1, 10, "SortID", "desc").Tables[0];
    }
</script>
<html>
<head><title><%= SolneLia.Web.Site.String.GetSiteTitle() %></title></head>
<body>
    <h1><%= SolneLia.Web.Site.String.GetSiteName() %></h1>
    <ul>
    <% foreach (DataRow row in Articles().Rows) { %>
        <li><%= HttpUtility.HtmlEncode(row["Title"]) %></li>
    <% } %>
    </ul>
</body>
</html>
