/*
 * Checks products, cases, their categories, prices and pictures with one pattern: each test builds
 * rows inside Site.Run and returns one joined string that is compared with an expected value. The
 * helpers insert rows with fixed filler fields, and ClickAndMove drives the click and move members
 * that Product and Case share, through dynamic dispatch. The expected strings record filtering by
 * the Issue flag and the category tree, which price counts as first, and which category rows a
 * delete removes.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace SolneLia.Web.Site.Tests
{
    public class CatalogueTests
    {
        /// <summary>
        /// The issue argument lets a test add unpublished rows that the published lists must leave
        /// out.
        /// </summary>
        static int AddProduct(int category, string name, bool issue)
        {
            return new Product { fk_Category = category, ProductNumber = "n", ProductName = name, Location = "l",
                Description1 = "d", Description2 = "d", Description3 = "d", ProductPrice = "9", SpecialPrice = "8",
                Freight = "0", Issue = issue }.InsertData();
        }

        static int AddCase(int category, string name, bool issue)
        {
            return new Case { fk_Category = category, CaseName = name, Location = "l", Description1 = "d",
                Description2 = "d", Description3 = "d", CasePrice = "9", Issue = issue }.InsertData();
        }

        /// <summary>
        /// A parent of 0 makes a top-level category in these tests; other values nest it under an
        /// existing category id.
        /// </summary>
        static int AddProductCategory(string name, int parent)
        {
            return new ProductCategory { Name = name, CategoryText = name, ParentID = parent, Visible = true }.InsertData();
        }

        // Products and cases share their click and sort members: one click, SortID 3 moved up, then down.
        static string ClickAndMove(dynamic item, int id)
        {
            // item is dynamic, so each call binds at run time to Product or Case. One click gives
            // Clicks 1. SortID 3 becomes 4 after UpMove and returns to 3 after DownMove, so
            // "1/4/3" is expected for both classes.
            item.ClicksCount(id);
            item.SetSortID(id, 3);
            item.UpMove(id);
            item.GetData(id);
            string moved = item.Clicks + "/" + item.SortID;
            item.DownMove(id);
            item.GetData(id);
            return moved + "/" + item.SortID;
        }

        /// <summary>
        /// The column is converted with ToString, so a DBNull cell contributes an empty string.
        /// </summary>
        static string Rows(DataSet ds, string column)
        {
            return string.Join(",", ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[column].ToString()));
        }

        [Fact]
        public void Products_are_added_read_edited_listed_clicked_sorted_and_deleted()
        {
            // The unissued product "hidden" is missing from GetDS(3), which lists only pear. The
            // empty last part is the null name of the deleted product.
            Assert.Equal("apple/7/admin|pear/5|pear|1/4/3|", Site.Run(() =>
            {
                int id = AddProduct(3, "apple", true);
                AddProduct(3, "hidden", false);
                Product product = new Product();
                product.GetData(id);
                string added = product.ProductName + "/" + product.CreateUserID + "/" + product.CreateUserName;
                product.ProductName = "pear";
                product.ProductQty = 5;
                product.UpdateData(id);
                Product edited = new Product();
                edited.GetData(id);
                string published = Rows(edited.GetDS(3), "ProductName");
                string moved = ClickAndMove(edited, id);
                edited.DeleteData(id);
                Product deleted = new Product();
                deleted.GetData(id);
                return added + "|" + edited.ProductName + "/" + edited.ProductQty + "|" + published + "|" + moved + "|" + deleted.ProductName;
            }));
        }

        [Fact]
        public void Product_list_covers_child_categories_and_a_product_first_price_is_its_main_price()
        {
            // Fruit contains Apples. Filtering on fruit and "apple" returns red apple from Fruit
            // and green apple from the child Apples, total 2. The apple in Other and the pear are
            // excluded.
            Assert.Equal("red apple/Fruit/2,green apple/Apples/2|8/10//", Site.Run(() =>
            {
                int fruit = AddProductCategory("Fruit", 0);
                int apples = AddProductCategory("Apples", fruit);
                int other = AddProductCategory("Other", 0);
                AddProduct(fruit, "red apple", true);
                AddProduct(fruit, "pear", true);
                AddProduct(apples, "green apple", true);
                AddProduct(other, "apple", true);
                DataTable page = new Product { fk_Category = fruit, ProductName = "apple" }.GetDataSet(1, 10, "pk_Product", "asc").Tables[0];
                // The price rows name products 1 and 2, which here are red apple and pear, the
                // first two products inserted in this test.
                Sql.SqlQuery("insert into Site_ProductPrice(fk_Product,Price,IsMain) values (1,10,False)");
                Sql.SqlQuery("insert into Site_ProductPrice(fk_Product,Price,IsMain) values (1,8,True)");
                Sql.SqlQuery("insert into Site_ProductPrice(fk_Product,Price,IsMain) values (2,10,False)");
                return string.Join(",", page.Rows.Cast<DataRow>().Select(r => r["ProductName"] + "/" + r["CategoryText"] + "/" + r["RowCounts"]))
                    + "|" + Product.GetFirstPrice("1") + "/" + Product.GetFirstPrice("2") + "/" + Product.GetFirstPrice("3") + "/" + Product.GetFirstPrice("x");
            }));
        }

        [Fact]
        public void Product_categories_are_added_read_edited_sorted_and_deleted_with_their_children()
        {
            // Fruit is updated to Food with SortID 4. UpdateSortID and UpdateIndexID then set both
            // keys to 1 here, and SetSortID sets SortID to 8. Deleting Fruit removes it and
            // Apples, but Deep, a grandchild, remains.
            Assert.Equal("Fruit/Fruit/0/True|Food/Food/4/False|1/1/8|-/-/Deep", Site.Run(() =>
            {
                int fruit = AddProductCategory("Fruit", 0);
                int apples = AddProductCategory("Apples", fruit);
                int deep = AddProductCategory("Deep", apples);
                ProductCategory category = new ProductCategory();
                category.GetData(fruit);
                string added = category.Name + "/" + category.CategoryText + "/" + category.ParentID + "/" + category.Visible;
                category.Name = "Food";
                category.CategoryText = "Food";
                category.Visible = false;
                category.SortID = 4;
                category.UpdateData(fruit);
                ProductCategory edited = new ProductCategory();
                edited.GetData(fruit);
                string updated = edited.Name + "/" + edited.CategoryText + "/" + edited.SortID + "/" + edited.Visible;
                edited.UpdateSortID(fruit);
                edited.UpdateIndexID(fruit);
                edited.GetData(fruit);
                string keys = edited.SortID + "/" + edited.IndexID;
                edited.SetSortID(fruit, 8);
                edited.GetData(fruit);
                keys += "/" + edited.SortID;
                edited.DeleteData(fruit);
                ProductCategory[] left = { new ProductCategory { Name = "-" }, new ProductCategory { Name = "-" }, new ProductCategory { Name = "-" } };
                left[0].GetData(fruit);
                left[1].GetData(apples);
                left[2].GetData(deep);
                return added + "|" + updated + "|" + keys + "|" + string.Join("/", left.Select(c => c.Name));
            }));
        }

        [Fact]
        public void Product_pictures()
        {
            Assert.Equal(Pictures.Expected, Site.Run(() => Pictures.Run(typeof(ProductImages), "fk_Product")));
        }

        [Fact]
        public void Cases_are_added_read_edited_listed_clicked_sorted_and_deleted()
        {
            // The list for category 3 and "apple" includes the unissued green apple, so GetDataSet
            // does not filter on Issue. It excludes pear and the category 4 apple, and a bad sort
            // key still returns the page, with green apple first.
            Assert.Equal("apple/7/admin|red apple/4|green apple:2,red apple:2|red apple|1/4/3|", Site.Run(() =>
            {
                int id = AddCase(3, "apple", true);
                AddCase(3, "green apple", false);
                AddCase(3, "pear", true);
                AddCase(4, "apple", true);
                Case item = new Case();
                item.GetData(id);
                string added = item.CaseName + "/" + item.CreateUserID + "/" + item.CreateUserName;
                item.CaseName = "red apple";
                item.CaseQty = 4;
                item.UpdateData(id);
                Case edited = new Case();
                edited.GetData(id);
                Case list = new Case { fk_Category = 3, CaseName = "apple" };
                string page = string.Join(",", list.GetDataSet(1, 10, "bad key", "DESC").Tables[0].Rows.Cast<DataRow>().Select(r => r["CaseName"] + ":" + r["RowCounts"]));
                // GetDS(3) lists only issued cases, red apple and pear; the test keeps the first
                // name.
                string published = Rows(edited.GetDS(3), "CaseName").Split(',')[0];
                string moved = ClickAndMove(edited, id);
                edited.DeleteData(id);
                Case deleted = new Case();
                deleted.GetData(id);
                return added + "|" + edited.CaseName + "/" + edited.CaseQty + "|" + page + "|" + published + "|" + moved + "|" + deleted.CaseName;
            }));
        }

        [Fact]
        public void Case_prices_are_added_listed_edited_made_main_and_deleted()
        {
            // Both prices start at 9.5, so the first price is 9.5 while none is main. Row small is
            // then changed to 7.25 and made main, so the first price becomes 7.25. Deleting big
            // leaves 1 of the 2 listed prices.
            Assert.Equal("9.5|9.5/big|small/7.25/False|7.25/True|2/1", Site.Run(() =>
            {
                int @case = AddCase(1, "c", true);
                CasePrice price = new CasePrice { fk_Case = @case, Name = "big", Price = 9.5, Description = "d" };
                int big = price.InsertData();
                price.Name = "small";
                // The same CasePrice object is inserted again with only Name changed, so small
                // also starts with Price 9.5.
                int small = price.InsertData();
                string first = Case.GetFirstPrice(@case.ToString());
                CasePrice read = new CasePrice();
                read.GetData(big);
                string added = read.Price + "/" + read.Name;
                read.Name = "small";
                read.Price = 7.25;
                read.UpdateData(small);
                read.GetData(small);
                string edited = read.Name + "/" + read.Price + "/" + read.IsMain;
                // SetMain takes the case id as well as the price id, and afterwards the expected
                // IsMain of small is True.
                read.SetMain(@case, small);
                read.GetData(small);
                string main = Case.GetFirstPrice(@case.ToString()) + "/" + read.IsMain;
                int listed = read.GetDS(@case).Tables[0].Rows.Count;
                read.DeleteData(big);
                return first + "|" + added + "|" + edited + "|" + main + "|" + listed + "/" + read.GetDS(@case).Tables[0].Rows.Count;
            }));
        }

        [Fact]
        public void Case_categories_are_added_read_edited_sorted_and_deleted()
        {
            // Counts 3 reads back as 0. Visible stays True through the update because the read
            // instance still holds it. UpdateSortID and UpdateIndexID give 2 and 2 for this second
            // category inserted, and SetSortID then gives 6.
            Assert.Equal("web/Web/0/True|app/App/True|2/2/6|-", Site.Run(() =>
            {
                CaseCategory category = new CaseCategory { Name = "web", CategoryText = "Web", Counts = 3, Visible = true };
                // The first insert only makes id the second category row, which affects the keys
                // the test expects.
                category.InsertData();
                int id = category.InsertData();
                CaseCategory read = new CaseCategory();
                read.GetData(id);
                string added = read.Name + "/" + read.CategoryText + "/" + read.Counts + "/" + read.Visible;
                read.Name = "app";
                read.CategoryText = "App";
                read.UpdateData(id);
                read.GetData(id);
                string edited = read.Name + "/" + read.CategoryText + "/" + read.Visible;
                read.UpdateSortID(id);
                read.UpdateIndexID(id);
                read.GetData(id);
                string keys = read.SortID + "/" + read.IndexID;
                read.SetSortID(id, 6);
                read.GetData(id);
                read.DeleteData(id);
                CaseCategory deleted = new CaseCategory { Name = "-" };
                deleted.GetData(id);
                return added + "|" + edited + "|" + keys + "/" + read.SortID + "|" + deleted.Name;
            }));
        }

        [Fact]
        public void Case_pictures()
        {
            Assert.Equal(Pictures.Expected, Site.Run(() => Pictures.Run(typeof(CaseImages), "fk_Case")));
        }
    }
}
