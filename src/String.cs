/*
 * Serves site-wide settings and ready-made HTML fragments from HttpRuntime.Cache, loading each
 * value on first request and returning the cached copy after that. Setting getters call GetData(1)
 * on a new Operate or ConfigInfo object and cache one property each. The content getters query
 * tables through Sql.SqlQueryDS, build markup or script with a StringBuilder, and cache the
 * resulting string even when it is empty. GetRelativePath and GetUrlExtension turn page names into
 * links under the application root with the configured extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Text.RegularExpressions;

namespace SolneLia.Web.Site
{

  /// <summary>
  /// Static helpers that cache site settings and generated HTML in HttpRuntime.Cache under keys
  /// starting with "SolneLia_". Entries are set through the indexer with no expiry here, so a value
  /// stays until RemoveCache gets the exact same key or the runtime evicts it. Inside this
  /// namespace the name String refers to this class, not System.String.
  /// </summary>
  public class String
  {
      public static string GetReportMail = "你的发件邮箱地址(如:fs@qq.com)|你的发件邮箱密码(如:123456)|你的接收邮箱地址(如:js@qq.com)|你的发件smtp(如:smtp.qq.com)";
      //清理缓存 
        public static void RemoveCache(string key)
        {
            // Call this after changing a setting or content row so the next getter reloads it. The
            // key must match the getter's literal key exactly, for example "SolneLia_SiteAD_2".
            if (HttpRuntime.Cache[key] != null)
            {
                HttpRuntime.Cache.Remove(key);
            }
        }
      //格式化URL  
        public static string GetRelativePath(string path)
        {
          // Joins the application root and the path, then collapses doubled slashes: at the root
          // ApplicationPath is "/", so "JS/" becomes "//JS/" and then "/JS/"; under "/app" it
          // becomes "/app/JS/".
          path = HttpContext.Current.Request.ApplicationPath + "/" + path;
            path = path.Replace("///", "/").Replace("//", "/");
            return path;
        }
      //URL扩展名
        public static string GetUrlExtension()
        {
            // Row 1 of Operate is read only on a cache miss; later calls return the cached
            // extension until the key is removed.
            if (HttpRuntime.Cache["SolneLia_UrlExtension"] == null)
            {
                Operate _operate = new Operate();
                _operate.GetData(1);
                HttpRuntime.Cache["SolneLia_UrlExtension"] = _operate.UrlExtension;
            }
            return HttpRuntime.Cache["SolneLia_UrlExtension"].ToString();
        }
      //格式化URL
        public static string GetUrlExtension(string url)
        {
         // Match is not anchored, so any string containing an http or https URL anywhere is
         // treated as absolute and returned only trimmed.
         string pattern = @"https?://([\w-]+\.)+[\w-]+(/[\w-\./?%=]*)?";
         Regex reg = new Regex(pattern);
         Match m = reg.Match(url);
         if (m.Success)
         {
            url = url.Trim();    
         }
         else{
            // Lowercases and keeps only the text before the first dot, so "About.aspx" becomes
            // "about"; a name with no dot is kept whole.
            url = url.ToLower().Split('.')[0];  
            if (HttpRuntime.Cache["SolneLia_UrlExtension"] == null)
            {
              Operate _operate = new Operate();
              _operate.GetData(1);
              HttpRuntime.Cache["SolneLia_UrlExtension"] = _operate.UrlExtension;
            }
            // An empty extension setting yields a folder-style link, "about/"; any other value is
            // appended, so with "html" the result is "about.html".
            switch (HttpRuntime.Cache["SolneLia_UrlExtension"].ToString())
            {
              case "":
              url = url.Trim()+"/";
              break;
              default:
              url = url.Trim()+"."+HttpRuntime.Cache["SolneLia_UrlExtension"].ToString();
              break;
            }
         }
           return url;
        }
         //网站样式
        public static string GetSiteTheme()
        {
            if (HttpRuntime.Cache["SolneLia_SiteTheme"] == null)
            {
                Operate _operate = new Operate();
                _operate.GetData(1);
                HttpRuntime.Cache["SolneLia_SiteTheme"] = _operate.SiteTheme;
            }
            return HttpRuntime.Cache["SolneLia_SiteTheme"].ToString();
        }
         //网站名称 
        public static string GetSiteName()
        {
            // Each ConfigInfo getter loads row 1 separately on its own miss, so clearing one key
            // reloads only that value.
            if (HttpRuntime.Cache["SolneLia_SiteName"] == null)
            {
                ConfigInfo _configInfo = new ConfigInfo();
                _configInfo.GetData(1);
               HttpRuntime.Cache["SolneLia_SiteName"] = _configInfo.SiteName;
            }
            return HttpRuntime.Cache["SolneLia_SiteName"].ToString();
        }
       //网站标题
        public static string GetSiteTitle()
        {
          if (HttpRuntime.Cache["SolneLia_SiteTitle"] == null)
          {
             ConfigInfo _configInfo = new ConfigInfo();
               _configInfo.GetData(1);
              HttpRuntime.Cache["SolneLia_SiteTitle"] = _configInfo.SiteTitle;
          }
           return HttpRuntime.Cache["SolneLia_SiteTitle"].ToString();
        }
       //网站关键字
        public static string GetSiteKeyword()
        {
          if (HttpRuntime.Cache["SolneLia_SiteKeyword"] == null)
          {
             ConfigInfo _configInfo = new ConfigInfo();
               _configInfo.GetData(1);
              HttpRuntime.Cache["SolneLia_SiteKeyword"] = _configInfo.SiteKeyword;
          }
          return HttpRuntime.Cache["SolneLia_SiteKeyword"].ToString();
        }
       //网站描述
        public static string GetSiteDescription()
        {
          if (HttpRuntime.Cache["SolneLia_SiteDescription"] == null)
          {
            ConfigInfo _configInfo = new ConfigInfo();
               _configInfo.GetData(1);
              HttpRuntime.Cache["SolneLia_SiteDescription"] = _configInfo.SiteDescription;
          }
          return HttpRuntime.Cache["SolneLia_SiteDescription"].ToString();
        }
       //网站LOGO
        public static string GetSiteLogo()
        {
          if (HttpRuntime.Cache["SolneLia_SiteLogo"] == null)
          {
            ConfigInfo _configInfo = new ConfigInfo();
               _configInfo.GetData(1);
               HttpRuntime.Cache["SolneLia_SiteLogo"] = _configInfo.SiteLogo;
          }
          return HttpRuntime.Cache["SolneLia_SiteLogo"].ToString();
        }
    //计数器开关
        public static string GetSiteCopyRight() { 
        
          if (HttpRuntime.Cache["SolneLia_SiteCounter"] == null) { 
                   Operate _operate = new Operate();
                   _operate.GetData(1);
                   // The flag is cached as the text "1" or "0", so later calls compare strings and
                   // do not reload Operate.
                   if(_operate.SiteCounter){
                    HttpRuntime.Cache["SolneLia_SiteCounter"] = "1";
                   }else{
                    HttpRuntime.Cache["SolneLia_SiteCounter"] = "0";
                   }
          }
          if(HttpRuntime.Cache["SolneLia_SiteCounter"].ToString() =="1"){
            Log.InsertData();
          }
        //网站版权
          if (HttpRuntime.Cache["SolneLia_SiteCopyRight"] == null) { 
                ConfigInfo _configInfo = new ConfigInfo();
                _configInfo.GetData(1);
                HttpRuntime.Cache["SolneLia_SiteCopyRight"] = _configInfo.SiteCopyRight;
          }
          return HttpRuntime.Cache["SolneLia_SiteCopyRight"].ToString();
        }
      //分页大小
     public static int PageSize(string type)
     {
         // Unknown or differently cased types fall back to 10; only "products" and "albums" get
         // 16.
         int PageSize = 10;
          switch (type)
        {
            case "articles":
                 PageSize = 10;
                break;
            case "products":
                 PageSize = 16;
                break; 
            case "cases":
                 PageSize = 10;
                break;
            case "albums":
                 PageSize = 16;
                break;
         }
         return PageSize;
     }
      //公告
        public static string GetNotice()
        {
          if (HttpRuntime.Cache["SolneLia_Notice"] == null)
          {
            StringBuilder _sbNotice = new StringBuilder();
            _sbNotice.Append("<script type=\"text/javascript\">");
            _sbNotice.Append("var marqueeContent=new Array();");
            _sbNotice.Append("var marqueeHeight=20;");
            _sbNotice.Append("var marqueeDelay=3000;");
            // Takes at most five notices with Issue true, highest SortID first and ties ordered by
            // pk_Notice; with none, the script defines an empty array and is still cached.
            DataTable _dt_Notice = Sql.SqlQueryDS("select top 5 * from Site_Notice where Issue=True order by SortID desc,pk_Notice").Tables[0];
            if (_dt_Notice.Rows.Count > 0)
            {
              for (int i = 0; i < _dt_Notice.Rows.Count; i++)
              {
                // JavaScriptStringEncode escapes the title for the double-quoted JavaScript
                // string, so quotes in a title do not end the literal; items fill marqueeContent
                // from index 0.
                _sbNotice.Append("marqueeContent[" + i + "]=\"<a href='#'>" + HttpUtility.JavaScriptStringEncode(_dt_Notice.Rows[i]["NoticeTitle"].ToString()) + "</a>\";");
              }
            }
            _sbNotice.Append("</script>");
            // The inline block comes first, so marqueeContent, marqueeHeight and marqueeDelay
            // already exist as globals when SolneLia.marquee.js executes.
            _sbNotice.Append("<script type=\"text/javascript\" src=\"" + GetRelativePath("JS/") + "SolneLia.marquee.js\"></script>");
            HttpRuntime.Cache["SolneLia_Notice"] = _sbNotice.ToString();
          }
          return HttpRuntime.Cache["SolneLia_Notice"].ToString();
        }
       //联系我们
        public static string GetContact()
        {
          if (HttpRuntime.Cache["SolneLia_Contact"] == null)
          {
            StringBuilder _sbContact = new StringBuilder();
            // Only the first published module row tagged 'Contact' is used; its Title and Contents
            // go into the markup as stored.
            DataTable _dt_contact = Sql.SqlQueryDS("select top 1 * from Site_Content where Issue=True and IsModule=True and Tag='Contact'").Tables[0];
            if (_dt_contact.Rows.Count > 0)
            {
              _sbContact.Append("<div class='tree-title'>" + _dt_contact.Rows[0]["Title"].ToString() + "</div>");
              _sbContact.Append("<div class='tree-contact'></div>");
              _sbContact.Append("<div class='tree-contact-content'>");
              _sbContact.Append(_dt_contact.Rows[0]["Contents"].ToString());
              _sbContact.Append("</div>");
            }
            // An empty string is cached when no row matches, so the contact block stays empty
            // until RemoveCache("SolneLia_Contact") is called.
            HttpRuntime.Cache["SolneLia_Contact"] = _sbContact.ToString();
          }
          return HttpRuntime.Cache["SolneLia_Contact"].ToString();
        }
      //广告
        public static string GetAD(string type)
        {
          // The cache key uses the raw type string, so "2" and "02" are cached separately and take
          // different branches below.
          if (HttpRuntime.Cache["SolneLia_SiteAD_" + type] == null)
          {
               StringBuilder _sbAD = new StringBuilder();
               // Only the exact text "2" gets the single wide banner, the highest-SortID visible
               // ad of ADType 2.
               if (type == "2") {
                DataTable _dt = Sql.SqlQueryDS("select top 1 * from Site_AD where ADType=2 and Visible=True order by SortID desc").Tables[0];
                if (_dt.Rows.Count > 0)
                {
                          _sbAD.Append("<div class='list-whole-ad'>");
                          _sbAD.Append("<a href='" + _dt.Rows[0]["Link"].ToString() 
                                        + "' target=_blank><img src='" 
                                        + GetRelativePath("Files/" + _dt.Rows[0]["ImagePath"].ToString()) 
                                        + "' alt='" + _dt.Rows[0]["ADTitle"].ToString() + "' /></a>");
                          _sbAD.Append("</div>");
                }
               }else{
                int adType;
                // A type that does not parse leaves adType at 0, so the query asks for ADType=0;
                // "02" parses to 2 and lists every visible type-2 ad as short blocks.
                int.TryParse(type, out adType);
                DataTable _dt = Sql.SqlQueryDS("select * from Site_AD where ADType=" + adType + " and Visible=True order by SortID desc").Tables[0];
                if (_dt.Rows.Count > 0)
                {
                  for (int i = 0; i < _dt.Rows.Count; i++)
                  {
                          // Each ad gives a title block and an image linked to its Link, with the
                          // image path resolved under Files/ through GetRelativePath.
                          _sbAD.Append("<div class='list-short-title'>" + _dt.Rows[i]["ADTitle"].ToString() + "</div>");
                          _sbAD.Append("<div class='list-short-contentAD'>");
                          _sbAD.Append("<a href='" + _dt.Rows[i]["Link"].ToString() 
                                        + "' target=_blank><img src='" 
                                        + GetRelativePath("Files/" 
                                        + _dt.Rows[i]["ImagePath"].ToString()) 
                                        + "' alt='" 
                                        + _dt.Rows[i]["ADTitle"].ToString() + "' /></a>");
                          _sbAD.Append("</div>");
                  }
                }
           }
            HttpRuntime.Cache["SolneLia_SiteAD_" + type] = _sbAD.ToString();
          }
          return HttpRuntime.Cache["SolneLia_SiteAD_" + type].ToString();
        }

  }
}
