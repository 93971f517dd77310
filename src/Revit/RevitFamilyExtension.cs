/*
 * Adds GetSymbols to Family, which turns the ids from GetFamilySymbolIds into FamilySymbol objects
 * looked up in the family's own document.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 族的扩展方法
    /// </summary>
    public static class RevitFamilyExtension
    {
        /// <summary>
        /// 获取族的全部类型
        /// </summary>
        public static List<FamilySymbol> GetSymbols(this Family family)
        {
            List<FamilySymbol> symbols = new List<FamilySymbol>();
            foreach (ElementId id in family.GetFamilySymbolIds())
            {
                // The as cast adds null to the list for any id whose element is missing or is not
                // a FamilySymbol.
                symbols.Add(family.Document.GetElement(id) as FamilySymbol);
            }
            return symbols;
        }
    }
}
