using Xunit;

namespace SolneLia.Web.Site.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Name()
        {
            Assert.Equal("My Site|Welcome", Site.Run(() => String.GetSiteName() + "|" + String.GetSiteTitle()));
        }
    }
}
