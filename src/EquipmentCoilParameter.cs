/*
 * Mutable record of one coil row, with every field kept as the string it was given, including the
 * cooling and heating figures. The constructor fills ten properties; FamilyId, Image and Family
 * stay null until a caller sets them.
 */
using System;

namespace WelviVio.DataModel
{
    /// <summary>
    /// 风机盘管参数
    /// </summary>
    public class EquipmentCoilParameter
    {
        public EquipmentCoilParameter(string id, string name, string form, string system, string kind,
            string model, string cooling, string heat, string familyFile, string note)
        {
            Id = id;
            Name = name;
            Form = form;
            System = system;
            Kind = kind;
            Model = model;
            Cooling = cooling;
            Heat = heat;
            FamilyFile = familyFile;
            Note = note;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Form { get; set; }
        public string System { get; set; }
        public string Kind { get; set; }
        public string Model { get; set; }
        public string Cooling { get; set; }
        public string Heat { get; set; }
        public string FamilyFile { get; set; }
        public string Note { get; set; }
        public string FamilyId { get; set; }
        /// <summary>
        /// 图片全路径
        /// </summary>
        public string Image { get; set; }
        /// <summary>
        /// 族文件全路径
        /// </summary>
        public string Family { get; set; }
    }
}
