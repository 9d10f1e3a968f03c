/*
 * Joins the Connection app setting, the site root's physical path and the SiteDB setting into one
 * connection string.
 */
using System.Configuration;
using System.Web;

namespace SolneLia.Web.Site
{
    public class Connection
    {
        public static string ConnString()
        {
            // 创建连接字符串
            return ConfigurationManager.AppSettings["Connection"] + HttpContext.Current.Server.MapPath("~/") + ConfigurationManager.AppSettings["SiteDB"];
        }

    }
}
