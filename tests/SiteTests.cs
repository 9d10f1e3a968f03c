/*
 * Integration tests that drive each site data class inside Site.Run and compare the string its
 * lambda returns with a literal. Each lambda joins its readings with slashes and bars in the order
 * the steps run, so moving a step changes the expected text. Table sizes are checked with Count,
 * which counts every row through an always-true condition. Several tests also check the String
 * helpers against the tables, including whether they give cached values after a raw SQL change and
 * whether data-class updates refresh those values.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using Xunit;

namespace SolneLia.Web.Site.Tests
{
    public class SiteTests
    {
        static int Count(string table)
        {
            return Sql.GetResultCount(table, "1=1");
        }

        [Fact]
        public void Comments_are_added_listed_when_published_counted_clicked_edited_and_deleted()
        {
            // Expected 1/hi/3/2: GetDS("4", 1) lists only the published comment in category 1,
            // GetDataCount(4) counts all three rows whatever their state, and two ClicksCount
            // calls give 2 clicks.
            Assert.Equal("1/hi/3/2|bye/0|2", Site.Run(() =>
            {
                Comments comment = new Comments { fk_ID = 4, Category = 1, Name = "n", Mail = "m", Website = "w",
                    Comment = "hi", Issue = true, IPAddress = "ip", Topic = "t", Content = "c" };
                int id = comment.InsertData();
                comment.Issue = false;
                // Reusing the instance inserts a new row each time, so key 4 gets three comments.
                comment.InsertData();
                comment.Category = 2;
                comment.Issue = true;
                comment.InsertData();
                Comments read = new Comments();
                read.ClicksCount(id);
                read.ClicksCount(id);
                read.GetData(id);
                string added = read.GetDS("4", 1).Tables[0].Rows.Count + "/" + read.Comment + "/" + read.GetDataCount(4) + "/" + read.Clicks;
                read.Comment = "bye";
                read.Issue = false;
                // Unpublishing the only published category 1 comment makes the next GetDS count 0.
                read.UpdateData(id);
                read.GetData(id);
                string edited = read.Comment + "/" + read.GetDS("4", 1).Tables[0].Rows.Count;
                read.DeleteData(id);
                // One of three rows is deleted, so GetDataCount(4) ends at 2.
                return added + "|" + edited + "|" + read.GetDataCount(4);
            }));
        }

        [Fact]
        public void Site_information_is_read_added_edited_into_the_cache_and_deleted()
        {
            // Expected My Site/1 is the seeded row 1. Other/Other shows UpdateData changes both
            // the row and the site name from String. Count goes from 2 to 1 after the added row is
            // deleted.
            Assert.Equal("My Site/1|Other/Other|2/1", Site.Run(() =>
            {
                ConfigInfo info = new ConfigInfo();
                info.GetData(1);
                string read = info.SiteName + "/" + info.IndexID;
                // Reading the name here first means the later Other from String shows UpdateData
                // refreshed the value rather than it being read for the first time.
                String.GetSiteName();
                int added = new ConfigInfo { SiteName = "n", SiteTitle = "t", SiteKeyword = "k", SiteDescription = "d",
                    SiteUrl = "u", SiteLogo = "l", SiteCopyRight = "c" }.InsertData();
                info.SiteName = "Other";
                info.UpdateData(1);
                ConfigInfo edited = new ConfigInfo();
                edited.GetData(1);
                int before = Count("Site_Info");
                info.DeleteData(added);
                return read + "|" + edited.SiteName + "/" + String.GetSiteName() + "|" + before + "/" + Count("Site_Info");
            }));
        }

        [Fact]
        public void Site_settings_are_read_by_IndexID_edited_themed_and_deleted_by_key()
        {
            // Segments: seeded settings, the added row read by IndexID, saved URL settings, image
            // settings, watermark, default theme for row 1 and after deleting the added row, rows
            // left.
            Assert.Equal("Default/aspx/10|2/0|html/html/20|50/60/True|mark/9|Blue/Blue/|1", Site.Run(() =>
            {
                Operate operate = new Operate();
                operate.GetData(1);
                string read = operate.SiteTheme + "/" + operate.UrlExtension + "/" + operate.ShowPageSize;
                // Both helpers are read before the edits, so their later values show that
                // UpdateData and SetDefaultTheme refresh them.
                String.GetUrlExtension();
                String.GetSiteTheme();
                int added = new Operate { SiteTheme = "x", ShowPageSize = 5 }.InsertData();
                Operate other = new Operate();
                // GetData takes an IndexID here, so 0 finds the new row; expected 2/0 is its key
                // and IndexID.
                other.GetData(0);
                string byIndex = other.pk_Operate + "/" + other.IndexID;
                operate.UrlExtension = "html";
                operate.ShowPageSize = 20;
                operate.UpdateData(1);
                operate.ImgSize_S_W = 50;
                operate.ImgSize_M_H = 60;
                operate.WM_IsShow = true;
                // UpdateImage and UpdateWaterMark each save only their own group of fields, so
                // they run after UpdateData has saved the URL settings.
                operate.UpdateImage(1);
                operate.WM_Text = "mark";
                operate.WM_Size = 9;
                operate.UpdateWaterMark(1);
                Operate.SetDefaultTheme(1, "Blue");
                Operate edited = new Operate();
                edited.GetData(1);
                operate.DeleteData(added);
                return read + "|" + byIndex + "|" + edited.UrlExtension + "/" + String.GetUrlExtension() + "/" + edited.ShowPageSize
                    + "|" + edited.ImgSize_S_W + "/" + edited.ImgSize_M_H + "/" + edited.WM_IsShow + "|" + edited.WM_Text + "/" + edited.WM_Size
                    + "|" + Operate.GetDefaultTheme(1) + "/" + String.GetSiteTheme() + "/" + Operate.GetDefaultTheme(added) + "|" + Count("Site_Operate");
            }));
        }

        [Fact]
        public void Content_pages_are_added_read_by_id_and_tag_edited_and_deleted_by_id_and_tag()
        {
            // GetData takes an id as int and a tag as string, and DeleteData takes the same two
            // kinds of key.
            Assert.Equal("About/About/True|<div class='tree-title'>Call us</div>|<div class='tree-title'>Write us</div>|0/0", Site.Run(() =>
            {
                Content content = new Content { Title = "About", Contents = "text", Tag = "About", Issue = true };
                int about = content.InsertData();
                Content byId = new Content(), byTag = new Content();
                byId.GetData(about);
                byTag.GetData("About");
                string read = byId.Title + "/" + byTag.Title + "/" + (byTag.pk_Content == about);
                int contact = new Content { Title = "Call us", Contents = "", Tag = "Contact", Issue = true, IsModule = true }.InsertData();
                // The contact box starts with the module's title div, so splitting at the
                // tree-contact div keeps only that title for comparison.
                string box = String.GetContact();
                Content edited = new Content { Title = "Write us", Contents = "", Tag = "Contact", Issue = true };
                edited.UpdateData(contact);
                // The box shows Write us right after UpdateData, so the edited title appears at
                // once.
                string editedBox = String.GetContact();
                // A second About row is inserted so that deleting by tag is shown to remove both
                // rows, giving 0 for Tag='About'.
                content.InsertData();
                content.DeleteData("About");
                content.DeleteData(contact);
                return read + "|" + box.Split(new[] { "<div class='tree-contact'>" }, StringSplitOptions.None)[0] + "|"
                    + editedBox.Split(new[] { "<div class='tree-contact'>" }, StringSplitOptions.None)[0] + "|"
                    + Sql.GetResultCount("Site_Content", "Tag='About'") + "/" + Count("Site_Content");
            }));
        }

        [Fact]
        public void Content_pictures()
        {
            // Content pictures are tied to their owner through fk_Content.
            Assert.Equal(Pictures.Expected, Site.Run(() => Pictures.Run(typeof(ContentImages), "fk_Content")));
        }

        [Fact]
        public void Notices_are_added_read_edited_sorted_and_deleted_and_the_marquee_follows()
        {
            // Expected True/True: the first marquee holds >Open<, and after the edit the title's
            // double quotes appear backslash-escaped inside a quoted string assignment.
            Assert.Equal("Open/1|True/True|Closed \"now\"/4|0", Site.Run(() =>
            {
                Notice notice = new Notice { NoticeType = 1, NoticeTitle = "Open", NoticeContent = "c", CreateBy = "me", Issue = true };
                int id = notice.InsertData();
                string marquee = String.GetNotice();
                Notice read = new Notice();
                read.GetData(id);
                string added = read.NoticeTitle + "/" + read.NoticeType;
                read.NoticeTitle = "Closed \"now\"";
                read.UpdateBy = "you";
                read.UpdateData(id);
                // The sort ID is set after UpdateData, and edited later reads SortID 4.
                read.SetSortID(id, 4);
                string marquees = marquee.Contains(">Open<") + "/" + String.GetNotice().Contains("=\"<a href='#'>Closed \\\"now\\\"</a>\";");
                Notice edited = new Notice();
                edited.GetData(id);
                edited.DeleteData(id);
                return added + "|" + marquees + "|" + edited.NoticeTitle + "/" + edited.SortID + "|" + Count("Site_Notice");
            }));
        }

        [Fact]
        public void Notice_pictures()
        {
            // Notice pictures are tied to their owner through fk_Notice.
            Assert.Equal(Pictures.Expected, Site.Run(() => Pictures.Run(typeof(NoticeImages), "fk_Notice")));
        }

        [Fact]
        public void Ads_are_added_read_by_type_and_id_edited_and_deleted_and_the_ad_block_follows()
        {
            // GetData takes an ad type as int and an id as string; Sale/Sale/True shows both reads
            // reach the same row.
            Assert.Equal("Sale/Sale/True|True/True|False/0", Site.Run(() =>
            {
                AD ad = new AD { ADType = 3, ADTitle = "Sale", ADDescription = "d", ImagePath = "s.gif", ImageType = "gif", Visible = true, Link = "l" };
                int id = ad.InsertData();
                string block = String.GetAD("3");
                AD byType = new AD(), byId = new AD();
                byType.GetData(3);
                byId.GetData(id.ToString());
                string read = byType.ADTitle + "/" + byId.ADTitle + "/" + (byType.pk_AD == id);
                byId.ADTitle = "Offer";
                byId.UpdateData(id);
                // The block for type 3 names the ad in its alt text, so the changed title shows up
                // after UpdateData.
                string blocks = block.Contains("alt='Sale'") + "/" + String.GetAD("3").Contains("alt='Offer'");
                ad.DeleteData(id);
                return read + "|" + blocks + "|" + String.GetAD("3").Contains("alt='Offer'") + "/" + Count("Site_AD");
            }));
        }

        [Fact]
        public void Albums_photos_and_categories_are_added_read_edited_renamed_and_deleted()
        {
            // Segments: added photo, full update, name-only rename, photos left, added category,
            // edited category, categories left.
            Assert.Equal("a.jpg/2|b.jpg/9/new|c.jpg|0|Trips/True|Walks/3|0", Site.Run(() =>
            {
                Album photo = new Album { fk_Category = 2, FileSize = 5, FileName = "a.jpg", FilePath = "p/a.jpg", Description = "d", CreateBy = "me" };
                int id = photo.InsertData();
                Album read = new Album();
                read.GetData(id);
                string added = read.FileName + "/" + read.fk_Category;
                // UpdateData writes file name, size and description from a fresh instance, giving
                // b.jpg/9/new.
                new Album { fk_Category = 2, FileSize = 9, FileName = "b.jpg", FilePath = "p/b.jpg", Description = "new" }.UpdateData(id);
                read.GetData(id);
                string edited = read.FileName + "/" + read.FileSize + "/" + read.Description;
                // UpdateFileName changes only the name, so the later read gives c.jpg.
                new Album { FileName = "c.jpg" }.UpdateFileName(id);
                read.GetData(id);
                photo.DeleteData(id);
                AlbumCategory category = new AlbumCategory { Name = "Trips", SortID = 1, Visible = true, ImageUrl = "i", Remark = "r" };
                int cat = category.InsertData();
                AlbumCategory readCategory = new AlbumCategory();
                readCategory.GetData(cat);
                string addedCategory = readCategory.Name + "/" + readCategory.Visible;
                readCategory.Name = "Walks";
                readCategory.SortID = 3;
                readCategory.UpdateData(cat);
                AlbumCategory editedCategory = new AlbumCategory();
                editedCategory.GetData(cat);
                category.DeleteData(cat);
                return added + "|" + edited + "|" + read.FileName + "|" + Count("Site_Album") + "|" + addedCategory + "|"
                    + editedCategory.Name + "/" + editedCategory.SortID + "|" + Count("Site_AlbumCategory");
            }));
        }

        [Fact]
        public void Feeds_are_added_read_made_main_edited_and_deleted_with_their_file()
        {
            // Expected news.xml/False: GetMainData gives False until a feed is marked main, then
            // True and fills RssFileName. DeleteData also removes the feed file, hence False for
            // File.Exists.
            Assert.Equal("news.xml/False|True/news.xml|News 2|False/0", Site.Run(() =>
            {
                Feed feed = new Feed { RssFileName = "news.xml", RssVersion = "2.0", RssTitle = "News", RssLink = "l", RssDescription = "d", fk_Category = 1 };
                int id = feed.InsertData();
                // The file is written where the feed's name points under ~/Feeds, so deleting the
                // feed can be seen on disk.
                string file = HttpContext.Current.Server.MapPath("~/Feeds/news.xml");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, "<rss/>");
                Feed read = new Feed();
                read.GetData(id);
                string added = read.RssFileName + "/" + new Feed().GetMainData();
                // IsMain is set with raw SQL, since the test sets it on no Feed member.
                Sql.SqlQuery("update Site_Feed set IsMain=True where pk_Feed=" + id);
                Feed main = new Feed();
                string found = main.GetMainData() + "/" + main.RssFileName;
                read.RssTitle = "News 2";
                read.UpdateData(id);
                Feed edited = new Feed();
                edited.GetData(id);
                edited.DeleteData(id);
                return added + "|" + found + "|" + edited.RssTitle + "|" + File.Exists(file) + "/" + Count("Site_Feed");
            }));
        }

        [Fact]
        public void Links_are_paged_with_the_total_added_read_edited_and_deleted()
        {
            // Pages of two rows ordered by pk_Link descending: page 1 is c and b, page 2 is a, and
            // each row's RowCounts holds the total of 3.
            Assert.Equal("c:3,b:3|a:3|b2/u2/False|2", Site.Run(() =>
            {
                Link link = new Link { LinkType = 1, LinkText = "a", LinkUrl = "u", CreateBy = "me", ImagePath = "i", Visible = true };
                link.InsertData();
                link.LinkText = "b";
                int b = link.InsertData();
                link.LinkText = "c";
                link.InsertData();
                Func<int, string> page = n => string.Join(",", link.GetDataSet(n, 2, "pk_Link", "desc").Tables[0].Rows.Cast<DataRow>().Select(r => r["LinkText"] + ":" + r["RowCounts"]));
                string pages = page(1) + "|" + page(2);
                Link read = new Link();
                read.GetData(b);
                read.LinkText = "b2";
                read.LinkUrl = "u2";
                read.Visible = false;
                read.UpdateData(b);
                Link edited = new Link();
                edited.GetData(b);
                edited.DeleteData(b);
                // Deleting b leaves a and c, so the count is 2.
                return pages + "|" + edited.LinkText + "/" + edited.LinkUrl + "/" + edited.Visible + "|" + Count("Site_Link");
            }));
        }

        [Fact]
        public void Visits_are_logged_paged_read_edited_and_deleted()
        {
            Assert.Equal("127.0.0.1//default.aspx/True|2:2|10.0.0.9/x|1/0", Site.Run(() =>
            {
                int id = Log.InsertData();
                Log.InsertData();
                Log log = new Log();
                log.GetData(id);
                // True when the logged time is less than one minute old, since CompareTo(1) then
                // gives -1.
                string logged = log.LogIP + "/" + log.LogPath + "/" + (DateTime.Now - DateTime.Parse(log.LogTime)).TotalMinutes.CompareTo(1).Equals(-1);
                // Page 1 of size 1 in descending order holds the second visit, pk 2, with
                // RowCounts 2.
                DataRow row = log.GetDataSet(1, 1, "pk_Log", "desc").Tables[0].Rows[0];
                log.LogIP = "10.0.0.9";
                log.LogPath = "x";
                log.UpdateData(id);
                Log edited = new Log();
                edited.GetData(id);
                edited.DeleteData(id);
                int left = Count("Site_Log");
                // One row is left after DeleteData, then DeleteAll empties the table, giving 1/0.
                edited.DeleteAll();
                return logged + "|" + row["pk_Log"] + ":" + row["RowCounts"] + "|" + edited.LogIP + "/" + edited.LogPath + "|" + left + "/" + Count("Site_Log");
            }));
        }

        [Fact]
        public void Job_offers_are_added_read_edited_and_deleted()
        {
            Assert.Equal("Cook/3/me/2026|Chef/4/True|0", Site.Run(() =>
            {
                Recruit offer = new Recruit { SortID = 1, RenShu = 3, ZhiWei = "Cook", DiDian = "d", XueLi = "x", XingBie = "x",
                    ZhuanYe = "z", DaiYu = "d", JingYan = "j", JieZhi = "2026-12-31", JuTi = "j", CreateBy = "me" };
                int id = offer.InsertData();
                Recruit read = new Recruit();
                read.GetData(id);
                // JieZhi is stored as a date string, so only its year is compared.
                string added = read.ZhiWei + "/" + read.RenShu + "/" + read.CreateBy + "/" + DateTime.Parse(read.JieZhi).Year;
                read.ZhiWei = "Chef";
                read.RenShu = 4;
                read.Issue = true;
                read.UpdateData(id);
                Recruit edited = new Recruit();
                edited.GetData(id);
                edited.DeleteData(id);
                return added + "|" + edited.ZhiWei + "/" + edited.RenShu + "/" + edited.Issue + "|" + Count("Site_Recruit");
            }));
        }

        [Fact]
        public void Customer_service_is_read_by_IndexID_split_added_edited_and_deleted()
        {
            // GetData and UpdateData take IndexID 0 here, while DeleteData takes the inserted
            // primary key.
            Assert.Equal("a/b/c//|qq/True|msn/9-18|0", Site.Run(() =>
            {
                Service service = new Service { SevName = "qq", SevTitle = "t", SevID = "1", SevSite = "s", SevLogo = "l", Visible = true };
                string split = string.Join("/", service.GetArrString("a|b|c|"));
                int id = service.InsertData();
                Service read = new Service();
                // The inserted row is the one with IndexID 0, so its name and visibility are read
                // back as qq/True.
                read.GetData("0");
                string added = read.SevName + "/" + read.Visible;
                read.SevName = "msn";
                read.StartTime = "9";
                read.EndTime = "18";
                read.Remark = "r";
                read.UpdateData(0);
                Service edited = new Service();
                edited.GetData("0");
                edited.DeleteData(id);
                return split + "|" + added + "|" + edited.SevName + "/" + edited.StartTime + "-" + edited.EndTime + "|" + Count("Site_Service");
            }));
        }

        [Fact]
        public void Site_helpers_give_the_cached_settings_paths_and_blocks()
        {
            Assert.Equal("My Site/Welcome/site/A site/logo.gif/Default|/JS/|10/16|Copyright|Other", Site.Run(() =>
            {
                string settings = String.GetSiteName() + "/" + String.GetSiteTitle() + "/" + String.GetSiteKeyword() + "/"
                    + String.GetSiteDescription() + "/" + String.GetSiteLogo() + "/" + String.GetSiteTheme();
                Sql.SqlQuery("update Site_Info set SiteName='Other'");
                // The raw SQL update does not reach this call, which still gives My Site from the
                // cache.
                string cached = String.GetSiteName();
                // Once the cache entry is removed, GetSiteName reads the table again and gives
                // Other.
                String.RemoveCache("SolneLia_SiteName");
                return settings + "|" + String.GetRelativePath("JS/") + "|" + String.PageSize("articles") + "/" + String.PageSize("products")
                    + "|" + String.GetSiteCopyRight() + "|" + (cached == "My Site" ? String.GetSiteName() : "not cached");
            }));
        }

        [Fact]
        public void Url_extension_rewrites_relative_links_only()
        {
            // With extension aspx a relative link is lowercased and kept, while http and https
            // links pass unchanged. After the extension is set to empty and its cache cleared,
            // News.aspx becomes news/.
            Assert.Equal("about.aspx/http://example.com/A.aspx/https://example.com/A.aspx|news/", Site.Run(() =>
            {
                string withExtension = String.GetUrlExtension("About.aspx") + "/" + String.GetUrlExtension("http://example.com/A.aspx")
                    + "/" + String.GetUrlExtension("https://example.com/A.aspx");
                Sql.SqlQuery("update Site_Operate set UrlExtension=''");
                String.RemoveCache("SolneLia_UrlExtension");
                return withExtension + "|" + String.GetUrlExtension("News.aspx");
            }));
        }

        [Fact]
        public void Page_sizes_default_to_ten()
        {
            // Only products and albums give 16; every other name and null give 10.
            Assert.Equal("10/16/10/16/10/10", Site.Run(() =>
                string.Join("/", new[] { "articles", "products", "cases", "albums", "links", null }.Select(String.PageSize))));
        }

        [Fact]
        public void Ad_block_of_type_2_shows_only_the_top_ad_and_other_types_list_every_visible_ad()
        {
            Assert.Equal("1/True/False|2/1", Site.Run(() =>
            {
                // SortID is written with raw SQL after each insert, so each ad's order is fixed by
                // sort.
                Func<int, string, int, bool, int> add = (type, title, sort, visible) =>
                {
                    AD ad = new AD { ADType = type, ADTitle = title, ADDescription = "d", ImagePath = title, ImageType = "gif", Visible = visible, Link = "l" };
                    int id = ad.InsertData();
                    Sql.SqlQuery("update Site_AD set SortID=" + sort + " where pk_AD=" + id);
                    return id;
                };
                add(2, "low", 1, true);
                add(2, "top", 2, true);
                add(2, "hidden", 3, false);
                add(4, "one", 1, true);
                add(4, "two", 2, true);
                add(4, "off", 3, false);
                string whole = String.GetAD("2");
                string list = String.GetAD("4");
                // Expected 1/True/False: type 2 shows one list-whole-ad, the visible ad with the
                // highest SortID (top), not low. 2/1: type 4 lists two visible ads, and CompareTo
                // gives 1 because two, with the higher SortID, comes before one.
                return (whole.Split(new[] { "list-whole-ad" }, StringSplitOptions.None).Length - 1) + "/" + whole.Contains("alt='top'") + "/" + whole.Contains("alt='low'")
                    + "|" + (list.Split(new[] { "list-short-title" }, StringSplitOptions.None).Length - 1) + "/" + list.IndexOf("alt='one'").CompareTo(list.IndexOf("alt='two'"));
            }));
        }

        [Fact]
        public void Copyright_logs_a_visit_only_when_the_counter_is_on()
        {
            Assert.Equal("0|1", Site.Run(() =>
            {
                String.GetSiteCopyRight();
                int off = Count("Site_Log");
                Operate operate = new Operate();
                // The row is read first so that UpdateData keeps the other settings while turning
                // the counter on.
                operate.GetData(1);
                operate.SiteCounter = true;
                operate.UpdateData(1);
                // With the counter on, this call logs one visit, so the count goes from 0 to 1.
                String.GetSiteCopyRight();
                return off + "|" + Count("Site_Log");
            }));
        }

        [Fact]
        public void Reading_a_row_that_does_not_exist_leaves_the_instance_as_it_was()
        {
            // Each class's GetData finds no row for the key and leaves the value set in the
            // initializer.
            Assert.Equal("kept/kept/kept/kept/kept", Site.Run(() =>
            {
                Article article = new Article { Title = "kept" };
                article.GetData(99);
                Menu menu = new Menu { MenuName = "kept" };
                menu.GetData("nowhere");
                Content content = new Content { Title = "kept" };
                content.GetData("nowhere");
                Operate operate = new Operate { SiteTheme = "kept" };
                operate.GetData(99);
                Case item = new Case { CaseName = "kept" };
                item.GetData(99);
                return article.Title + "/" + menu.MenuName + "/" + content.Title + "/" + operate.SiteTheme + "/" + item.CaseName;
            }));
        }

        [Fact]
        public void Raw_sql_runs_statements_fills_data_sets_and_counts_rows()
        {
            Assert.Equal("3|b,c|2|0", Site.Run(() =>
            {
                Sql.SqlQuery("insert into Site_ArticleTag(Name) values ('a')");
                Sql.SqlQuery("insert into Site_ArticleTag(Name) values ('b')");
                Sql.SqlQuery("insert into Site_ArticleTag(Name) values ('c')");
                int all = Sql.GetResultCount("Site_ArticleTag", "1=1");
                // The table is filled before the deletes below, so it still holds b and c with 2
                // rows.
                DataTable rows = Sql.SqlQueryDS("select * from Site_ArticleTag where Name<>'a' order by Name").Tables[0];
                // SqlQueryDS also runs a statement that returns no rows, here removing a.
                Sql.SqlQueryDS("delete from Site_ArticleTag where Name='a'");
                Sql.SqlQuery("delete from Site_ArticleTag");
                // After the final delete no row named b is left, giving 0.
                return all + "|" + string.Join(",", rows.Rows.Cast<DataRow>().Select(r => r["Name"])) + "|" + rows.Rows.Count + "|" + Sql.GetResultCount("Site_ArticleTag", "Name='b'");
            }));
        }
    }
}
