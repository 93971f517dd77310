/*
 * Plain holder of a display name, a string value and any tag object. All three are set by the
 * constructor and can be changed freely afterwards.
 */
using System;

namespace WelviVio.Controls
{
    /// <summary>
    /// 列表项：显示名、值和附带对象
    /// </summary>
    public class ListItem
    {
        public ListItem(string name, string value, object tag)
        {
            Name = name;
            Value = value;
            Tag = tag;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public object Tag { get; set; }
    }
}
