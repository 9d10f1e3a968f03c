using System;
using System.Collections;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolneLia.Web.Site.Tests
{
    /// <summary>
    /// Runs a job inside a hosted ASP.NET AppDomain over a copy of the site folder, as a page
    /// would: a request, a session with an administrator, web.config, and a database made fresh
    /// from the schema. Jobs return plain values, which the tests assert in their own domain.
    /// </summary>
    public class Site : MarshalByRefObject
    {
        static Site host;

        public static T Run<T>(Func<T> job)
        {
            if (host == null)
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site");
                Directory.CreateDirectory(Path.Combine(dir, "bin"));
                foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                {
                    File.Copy(dll, Path.Combine(dir, "bin", Path.GetFileName(dll)), true);
                }
                host = (Site)ApplicationHost.CreateApplicationHost(typeof(Site), "/", dir);
            }
            return (T)host.Call(job);
        }

        public object Call(Delegate job)
        {
            HttpContext context = new HttpContext(new SimpleWorkerRequest("Default.aspx", "", new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test",
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true,
                HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            context.Session["Admin_UserID"] = "7";
            context.Session["Admin_UserName"] = "admin";
            HttpContext.Current = context;
            File.Delete(context.Server.MapPath("~/App_Data/site.db"));
            foreach (DictionaryEntry entry in HttpRuntime.Cache)
            {
                HttpRuntime.Cache.Remove((string)entry.Key);
            }
            return job.DynamicInvoke();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
