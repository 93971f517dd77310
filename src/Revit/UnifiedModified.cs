/*
 * Provides one shared helper that activates a family symbol only when it is not already active.
 */
using System;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 各 Revit 版本统一的修改操作
    /// </summary>
    public static class UnifiedModified
    {
        /// <summary>
        /// 激活族类型，放置族实例前必须先激活
        /// </summary>
        public static void ActivateFamilySymbol(FamilySymbol symbol)
        {
            // An already active symbol is left untouched, so repeated calls do nothing further.
            if (!symbol.IsActive)
            {
                symbol.Activate();
            }
        }
    }
}
