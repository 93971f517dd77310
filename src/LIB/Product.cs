/*
 * Derives the data, family and family-image folders from the folder holding this assembly, so they
 * move with wherever it is installed. InstallLocation is computed once, when the class is
 * initialised; each property combines its path again on every call.
 */
using System;
using System.IO;

namespace WelviVio.LIB
{
    /// <summary>
    /// 产品安装目录
    /// </summary>
    public static class Product
    {
        private static readonly string InstallLocation = Path.GetDirectoryName(typeof(Product).Assembly.Location);

        /// <summary>
        /// 数据库目录
        /// </summary>
        public static string DataLocation
        {
            get { return Path.Combine(InstallLocation, "Data"); }
        }

        /// <summary>
        /// 族文件目录，其下按 Revit 版本和表名分目录
        /// </summary>
        public static string FamilyLocation
        {
            get { return Path.Combine(InstallLocation, "Family"); }
        }

        /// <summary>
        /// 族图片目录，其下按表名分目录
        /// </summary>
        public static string FamilyImageLocation
        {
            get { return Path.Combine(InstallLocation, "FamilyImage"); }
        }
    }
}
