/*
 * Lets the user choose the encoding stored in the preferences. The list starts with an automatic
 * detection entry, followed by every encoding the runtime reports, sorted by code page. OK saves
 * the chosen encoding's name, or an empty string for automatic detection, and writes the
 * configuration file.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// Encoding: the encodings of this machine, or automatic detection. OK stores the choice in the preferences.
    /// </summary>
    public class EncodingForm : BellavexForm
    {
        private const string Automatic = "Automatic detection";

        private readonly ComboBox comboBoxEncoding = new ComboBox
        {
            Name = "comboBoxEncoding", Location = new System.Drawing.Point(12, 30), Width = 400, DropDownStyle = ComboBoxStyle.DropDownList
        };

        public EncodingForm()
        {
            DialogLayout.Frame(this, "Encoding", 424, 100);
            comboBoxEncoding.Items.Add(Automatic);
            comboBoxEncoding.Items.AddRange(Encoding.GetEncodings().OrderBy(e => e.CodePage)
                .Select(e => new ComboEncodingItem { EncodingInfo = e }).ToArray());
            var current = AppConfig.Instance.AppPreferencesConfig.Encoding;
            // Preselects the entry whose name matches the stored name, ignoring case. An empty or
            // unknown name falls back to the Automatic detection entry.
            comboBoxEncoding.SelectedItem = comboBoxEncoding.Items.OfType<ComboEncodingItem>()
                .FirstOrDefault(item => string.Equals(item.EncodingInfo.Name, current, StringComparison.OrdinalIgnoreCase)) ?? (object)Automatic;
            Controls.Add(new Label { Text = "Read the log files with the encoding:", Location = new System.Drawing.Point(12, 9), AutoSize = true });
            Controls.Add(comboBoxEncoding);

            DialogLayout.OkCancel(this, ButtonOK_Click);
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            var item = comboBoxEncoding.SelectedItem as ComboEncodingItem;
            // The Automatic entry is a plain string, so the "as" cast gives null and an empty name
            // is stored.
            AppConfig.Instance.AppPreferencesConfig.Encoding = item == null ? string.Empty : item.EncodingInfo.Name;
            AppConfig.Instance.XmlWrite();
            DialogResult = DialogResult.OK;
        }
    }
}
