/*
 * Runs one fixed picture scenario through any picture class given as a Type, using dynamic calls
 * because the classes share members but no base type. Two pictures are added for owner key 5 and
 * given sort IDs, then made main one after the other. The pictures are then read back, edited and
 * deleted. Readings are joined into one string that tests compare with Expected.
 */
using System;
using System.Data;

namespace SolneLia.Web.Site.Tests
{
    /// <summary>
    /// The picture job run through one of the picture classes, which share their members but no
    /// type.
    /// </summary>
    static class Pictures
    {
        /// <summary>
        /// Segments in order: main image before any SetMain, main after both SetMain calls, first
        /// FilePath from GetDS, single read, edited description, rows after deleting a, key 6 with
        /// no pictures.
        /// </summary>
        public const string Expected = "no_image.jpg|b.jpg|a.jpg|b.jpg/True|new|0|no_image.jpg/False";

        public static string Run(Type type, string fk)
        {
            // The owner key property, named by fk, is set by reflection because its name differs
            // per class.
            Func<string, dynamic> add = path =>
            {
                dynamic picture = Activator.CreateInstance(type);
                type.GetProperty(fk).SetValue(picture, 5);
                picture.FilePath = path;
                picture.FileName = path;
                picture.FileType = "jpg";
                picture.Description = "d";
                picture.FileSize = 10;
                return picture;
            };
            // GetMainImage is static, so it is invoked with a null target.
            Func<string> main = () => (string)type.GetMethod("GetMainImage").Invoke(null, new object[] { "5" });
            dynamic a = add("a.jpg"), b = add("b.jpg");
            int idA = a.InsertData(), idB = b.InsertData();
            a.SetSortID(idA, 2);
            a.SetSortID(idB, 1);
            string none = main();
            a.SetMain(5, idA);
            // The second SetMain replaces the first, so main() later gives b.jpg.
            a.SetMain(5, idB);
            DataSet others = a.GetDS("5");
            dynamic first = Activator.CreateInstance(type);
            first.GetData("5");
            a.Description = "new";
            a.UpdateData(idA);
            dynamic edited = Activator.CreateInstance(type);
            edited.GetData(idA);
            a.DeleteData(idA);
            // Key 6 has no pictures, so the expected text is no_image.jpg with HasImage False.
            dynamic placeholder = Activator.CreateInstance(type);
            placeholder.GetData("6");
            return none + "|" + main() + "|" + others.Tables[0].Rows[0]["FilePath"] + "|" + first.FilePath + "/" + first.HasImage
                + "|" + edited.Description + "|" + a.GetDS("5").Tables[0].Rows.Count + "|" + placeholder.FilePath + "/" + placeholder.HasImage;
        }
    }
}
