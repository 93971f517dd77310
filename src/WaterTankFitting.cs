/*
 * Mutable record of a fitting's id, name, family file and image path, all strings set by the
 * constructor. ListItemWaterTank derives from it without adding anything.
 */
using System;

namespace WelviVio.DataModel
{
    /// <summary>
    /// 水箱配件
    /// </summary>
    public class WaterTankFitting
    {
        public WaterTankFitting(string id, string name, string familyFile, string image)
        {
            Id = id;
            Name = name;
            FamilyFile = familyFile;
            Image = image;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string FamilyFile { get; set; }
        /// <summary>
        /// 图片全路径
        /// </summary>
        public string Image { get; set; }
    }
}
