/*
 * Wraps MessageBox.Show so that every message carries the same caption, and returns the button the
 * user pressed.
 */
using System;
using System.Windows.Forms;

namespace WelviVio.LIB
{
    /// <summary>
    /// 带产品标题的消息框
    /// </summary>
    public static class HYMessageBox
    {
        private const string Caption = "WelviVio";

        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text, Caption);
        }
    }
}
