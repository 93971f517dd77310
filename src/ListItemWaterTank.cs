/*
 * Adds nothing to WaterTankFitting: it passes the same four strings to the base constructor and
 * declares no members of its own.
 */
using System;

namespace WelviVio.DataModel
{
    /// <summary>
    /// 水箱，与水箱配件的信息相同
    /// </summary>
    public class ListItemWaterTank : WaterTankFitting
    {
        public ListItemWaterTank(string id, string name, string familyFile, string image)
            : base(id, name, familyFile, image)
        {
        }
    }
}
