/*
 * Checks article, rating, menu, category, tag and picture classes end to end. Each test runs its
 * body through Site.Run and compares the single string it returns with an expected value. The
 * helpers insert an article with a chosen SortID and flatten a result page into Title:RowCounts
 * pairs. The expected strings pin down paging and title filtering, sort-key cleaning, click and
 * score counters, deletes that reach only direct children, and fields that keep their earlier
 * value when no row matches.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace SolneLia.Web.Site.Tests
{
    public class ArticleTests
    {
        /// <summary>
        /// Each article is inserted with filler text and then given its SortID in a second call,
        /// using the id returned by InsertData.
        /// </summary>
        static int AddArticle(int category, string title, int sortID)
        {
            Article article = new Article { fk_Category = category, Title = title, Tags = "t", SubTitle = "s",
                Contents = "c", Author = "au", Source = "so", Visual = "v", Issue = true, Comment = true };
            int id = article.InsertData();
            article.SetSortID(id, sortID);
            return id;
        }

        static string Titles(DataSet ds)
        {
            // RowCounts comes from every row of the page and carries the total number of matches,
            // not the page length; "apple b:3" means page row apple b out of 3 matches.
            return string.Join(",", ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["Title"] + ":" + r["RowCounts"]));
        }

        [Fact]
        public void Articles_are_added_with_the_session_user_read_edited_and_deleted()
        {
            // Reading the expected string: First/7/admin/True/False shows that the creator fields
            // are filled though the test never sets them, Second/False shows the update, and the
            // empty tail shows that a deleted id leaves Title null, which concatenates as nothing.
            Assert.Equal("First/7/admin/True/False|Second/False|", Site.Run(() =>
            {
                int id = AddArticle(1, "First", 0);
                Article article = new Article();
                article.GetData(id);
                string added = article.Title + "/" + article.CreateUserID + "/" + article.CreateUserName + "/" + article.Issue + "/" + article.IsPic;
                article.Title = "Second";
                article.Issue = false;
                article.UpdateData(id);
                Article edited = new Article();
                edited.GetData(id);
                article.DeleteData(id);
                Article deleted = new Article();
                deleted.GetData(id);
                return added + "|" + edited.Title + "/" + edited.Issue + "|" + deleted.Title;
            }));
        }

        [Fact]
        public void Article_list_gives_one_page_of_a_category_filtered_by_title_with_the_total()
        {
            // Category 1 holds apple a (SortID 1), apple b (3), apple c (2) and pear (4); apple d
            // is in category 2. Filtering on "pple" and sorting SortID descending gives b, c, a.
            // With 2 rows per page, page 1 is b,c and page 2 is a, each with total 3.
            Assert.Equal("apple b:3,apple c:3|apple a:3", Site.Run(() =>
            {
                AddArticle(1, "apple a", 1);
                AddArticle(1, "apple b", 3);
                AddArticle(1, "pear", 4);
                AddArticle(1, "apple c", 2);
                AddArticle(2, "apple d", 5);
                // Title acts as a substring filter here, so "pple" matches every apple title.
                Article list = new Article { fk_Category = 1, Title = "pple" };
                return Titles(list.GetDataSet(1, 2, "SortID", "desc")) + "|" + Titles(list.GetDataSet(2, 2, "SortID", "desc"));
            }));
        }

        [Fact]
        public void Article_sort_keys_keep_only_name_characters()
        {
            Assert.Equal("b:2,a:2", Site.Run(() =>
            {
                AddArticle(1, "a", 1);
                AddArticle(1, "b", 2);
                // The expected b then a shows that quotes, dashes and the semicolon are dropped,
                // leaving a valid SortID descending order. An empty Title matches both rows.
                return Titles(new Article { fk_Category = 1, Title = "" }.GetDataSet(1, 10, "Sort'ID--", "desc;"));
            }));
        }

        [Fact]
        public void Article_title_image_clicks_sorting_and_rating()
        {
            // Starting at SortID 5, UpMove gives 6 and DownMove brings it back to 5, the opposite
            // direction from menus. ClicksCount with 41 yields 42. Votes 5 and 4 leave score 9 and
            // scoreIn 2, and 9/2 truncates to 4.
            Assert.Equal("t.jpg/42/6/5|9/2/4", Site.Run(() =>
            {
                int id = AddArticle(1, "a", 5);
                Article article = new Article { TitleImage = "t.jpg" };
                article.UpdateSetting(id);
                // The expected 42 shows that ClicksCount stores one more than the count it is
                // given.
                Article.ClicksCount(id, 41);
                article.UpMove(id);
                article.GetData(id);
                string moved = article.TitleImage + "/" + article.Clicks + "/" + article.SortID;
                article.DownMove(id);
                article.GetData(id);
                Article.UpdateScore(id, 5);
                Article.UpdateScore(id, 4);
                int average = Article.GetScore(id);
                // score and scoreIn are static members set by the last GetScore call, so they
                // describe article id.
                return moved + "/" + article.SortID + "|" + Article.score + "/" + Article.scoreIn + "/" + average;
            }));
        }

        [Fact]
        public void Ratings_average_to_a_truncated_integer_and_zero_without_votes()
        {
            // Before any vote, all three averages are 0. The votes 5, 4, 4 and 4 sum to 17 over 4
            // votes, and 4.25 truncates to 4 for articles, products and cases alike.
            Assert.Equal("0/0/0|4/4/4", Site.Run(() =>
            {
                int article = AddArticle(1, "a", 0);
                int product = new Product { ProductNumber = "n", ProductName = "p", Location = "l", Description1 = "d",
                    Description2 = "d", Description3 = "d", ProductPrice = "1", SpecialPrice = "1", Freight = "0" }.InsertData();
                // The @ prefix lets the C# keyword case serve as a variable name.
                int @case = new Case { CaseName = "c", Location = "l", Description1 = "d", Description2 = "d",
                    Description3 = "d", CasePrice = "1" }.InsertData();
                string none = Article.GetScore(article) + "/" + Product.GetScore(product) + "/" + Case.GetScore(@case);
                foreach (int vote in new[] { 5, 4, 4, 4 })
                {
                    Article.UpdateScore(article, vote);
                    Product.UpdateScore(product, vote);
                    Case.UpdateScore(@case, vote);
                }
                return none + "|" + Article.GetScore(article) + "/" + Product.GetScore(product) + "/" + Case.GetScore(@case);
            }));
        }

        [Fact]
        public void Menus_are_added_read_by_id_and_url_edited_sorted_and_deleted_with_direct_children()
        {
            // Traces the menu: the insert is read back by URL, then updated through that instance
            // with the root id. SetSortID 7 followed by UpMove gives 6; two DownMove calls give 8.
            // Deleting root removes root and child, while leaf, whose parent is child, is still
            // found.
            Assert.Equal("Home/home.aspx|News/news.aspx/3|6/8|-/-/Leaf", Site.Run(() =>
            {
                Menu menu = new Menu { MenuName = "Home", MenuUrl = "home.aspx", MenuIcon = "i", Issue = true };
                int root = menu.InsertData();
                Menu read = new Menu();
                read.GetData("home.aspx");
                string added = read.MenuName + "/" + read.MenuUrl;
                read.MenuName = "News";
                read.MenuUrl = "news.aspx";
                read.SortID = 3;
                read.UpdateData(root);
                Menu edited = new Menu();
                edited.GetData(root);
                string updated = edited.MenuName + "/" + edited.MenuUrl + "/" + edited.SortID;
                edited.SetSortID(root, 7);
                edited.UpMove(root);
                edited.GetData(root);
                string moved = edited.SortID.ToString();
                edited.DownMove(root);
                edited.DownMove(root);
                edited.GetData(root);
                moved += "/" + edited.SortID;
                int child = new Menu { ParentID = root, MenuName = "Child", MenuUrl = "c", MenuIcon = "i" }.InsertData();
                int leaf = new Menu { ParentID = child, MenuName = "Leaf", MenuUrl = "l", MenuIcon = "i" }.InsertData();
                menu.DeleteData(root);
                // Each Menu starts with MenuName "-" so that a GetData finding no row shows as "-"
                // rather than an empty name.
                Menu[] left = { new Menu { MenuName = "-" }, new Menu { MenuName = "-" }, new Menu { MenuName = "-" } };
                left[0].GetData(root);
                left[1].GetData(child);
                left[2].GetData(leaf);
                return added + "|" + updated + "|" + moved + "|" + string.Join("/", left.Select(m => m.MenuName));
            }));
        }

        [Fact]
        public void Article_categories_are_added_read_edited_sorted_recounted_and_deleted()
        {
            // The category is inserted with Counts 5 but reads back 0, so the insert does not keep
            // Counts. UpdateCounts then counts two articles in news and one in other, and the
            // deleted category keeps its "-" name.
            Assert.Equal("news/News/0/True|world/World/9/False|2/1/-", Site.Run(() =>
            {
                ArticleCategory category = new ArticleCategory { Name = "news", CategoryText = "News", Counts = 5, Visible = true };
                int news = category.InsertData();
                // The same object is inserted twice so that a second category exists to receive
                // article c.
                int other = category.InsertData();
                ArticleCategory read = new ArticleCategory();
                read.GetData(news);
                string added = read.Name + "/" + read.CategoryText + "/" + read.Counts + "/" + read.Visible;
                read.Name = "world";
                read.CategoryText = "World";
                read.Visible = false;
                read.UpdateData(news);
                read.SetSortID(news, 9);
                ArticleCategory edited = new ArticleCategory();
                edited.GetData(news);
                AddArticle(news, "a", 0);
                AddArticle(news, "b", 0);
                AddArticle(other, "c", 0);
                ArticleCategory.UpdateCounts();
                ArticleCategory first = new ArticleCategory(), second = new ArticleCategory();
                first.GetData(news);
                second.GetData(other);
                category.DeleteData(news);
                ArticleCategory deleted = new ArticleCategory { Name = "-" };
                deleted.GetData(news);
                return added + "|" + edited.Name + "/" + edited.CategoryText + "/" + edited.SortID + "/" + edited.Visible
                    + "|" + first.Counts + "/" + second.Counts + "/" + deleted.Name;
            }));
        }

        [Fact]
        public void Article_tags_are_added_read_renamed_and_deleted()
        {
            // The tag is read back, renamed, then deleted; the empty last part is the null Name of
            // a tag whose id no longer exists.
            Assert.Equal("news|world|", Site.Run(() =>
            {
                ArticleTag tag = new ArticleTag { Name = "news" };
                int id = tag.InsertData();
                ArticleTag read = new ArticleTag();
                read.GetData(id);
                string added = read.Name;
                read.Name = "world";
                read.UpdateData(id);
                ArticleTag renamed = new ArticleTag();
                renamed.GetData(id);
                tag.DeleteData(id);
                ArticleTag deleted = new ArticleTag();
                deleted.GetData(id);
                return added + "|" + renamed.Name + "|" + deleted.Name;
            }));
        }

        [Fact]
        public void Article_pictures()
        {
            // The shared Pictures helper gets the images class and the name of its foreign-key
            // column, and every picture class must produce the same Pictures.Expected string.
            Assert.Equal(Pictures.Expected, Site.Run(() => Pictures.Run(typeof(ArticleImages), "fk_Article")));
        }

        [Fact]
        public void Lists_of_pictures_and_comments_are_null_when_the_id_is_not_a_number()
        {
            // "x" is not a number, so all three list methods return null rather than a DataSet.
            Assert.Equal("True/True/True", Site.Run(() =>
                (new ArticleImages().GetDS("x") == null) + "/" + (new CaseImages().GetDS("x") == null) + "/" + (new Comments().GetDS("x", 1) == null)));
        }
    }
}
