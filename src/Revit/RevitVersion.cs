using System;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// Revit 版本号
    /// </summary>
    public static class RevitVersion
    {
        /// <summary>
        /// 本版本程序所对应的 Revit 版本号
        /// </summary>
        public const string Version = "2018";

        /// <summary>
        /// 获取项目所在 Revit 的版本号
        /// </summary>
        public static string GetVersionNumber(Document doc)
        {
            return doc.Application.VersionNumber;
        }
    }
}
