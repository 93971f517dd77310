/*
 * Two thin wrappers over FilteredElementCollector. They gather a document's elements of one class,
 * optionally narrowed to one built-in category, and return a new list on each call.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 项目元素过滤
    /// </summary>
    public static class HYElementFilter
    {
        /// <summary>
        /// 获取项目中某类别下该类的全部元素
        /// </summary>
        public static IList<Element> GetElementByCategory(Document doc, Type type, BuiltInCategory builtInCategory)
        {
            return new FilteredElementCollector(doc).OfClass(type).OfCategory(builtInCategory).ToElements();
        }

        /// <summary>
        /// 获取项目中该类的全部元素
        /// </summary>
        public static IList<Element> GetElementByClass(Type type, Document doc)
        {
            // Unlike in GetElementByCategory, the type comes before the document here.
            return new FilteredElementCollector(doc).OfClass(type).ToElements();
        }
    }
}
