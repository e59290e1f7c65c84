using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Constant
{
    public static class Xml
    {
        public static XmlDocument LoadXml(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        /// <summary>The text of the first element with the tag, or "" when there is none.</summary>
        public static string GetFirstElementValueByTagName(XmlDocument doc, string tagName)
        {
            var node = doc.GetElementsByTagName(tagName)[0];
            return node == null ? "" : node.InnerText;
        }
    }

    /// <summary>
    /// A timecode is milliseconds since 1970-01-01 00:00 UTC. The DateTime is the server's local
    /// time, timeZone seconds ahead of UTC.
    /// </summary>
    public static class DateTimes
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        public static ulong ToUtc(DateTime dateTime, int timeZone)
        {
            return (ulong)(dateTime.AddSeconds(-timeZone) - Epoch).TotalMilliseconds;
        }

        public static DateTime ToDateTime(ulong timecode, int timeZone)
        {
            return Epoch.AddMilliseconds(timecode).AddSeconds(timeZone);
        }
    }

    public static class InputBox
    {
        /// <summary>Asks for a value. OK gives the edited value back; Cancel leaves it.</summary>
        public static DialogResult Input(string title, string prompt, ref string value)
        {
            var form = new Form { Text = title, ClientSize = new Size(300, 100), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MaximizeBox = false, MinimizeBox = false };
            var textBox = new TextBox { Text = value, Location = new Point(10, 34), Width = 280 };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(130, 66) };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(215, 66) };
            form.Controls.AddRange(new Control[] { new Label { Text = prompt, Location = new Point(10, 10), AutoSize = true }, textBox, okButton, cancelButton });
            form.AcceptButton = okButton;
            form.CancelButton = cancelButton;
            var result = form.ShowDialog();
            if (result == DialogResult.OK) value = textBox.Text;
            form.Dispose();
            return result;
        }
    }
}
