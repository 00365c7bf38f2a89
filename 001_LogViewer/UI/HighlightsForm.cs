/*
 * Edits the active highlight set in a grid with text, column and colour columns. The constructor
 * fills the column choices from the log's display column names and adds each stored highlight as a
 * row. Each row's colour is kept in the style of its colour cell, and clicking that cell opens a
 * colour picker. Rows can be neither added nor deleted. OK turns each row back into a Highlight,
 * replaces the set's highlights and writes the configuration.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// Highlights > Edit: the active highlight set's entries, each a text, a column (or any column) and a row colour.
    /// OK stores them and writes AppConfig.xml.
    /// </summary>
    public class HighlightsForm : BellavexForm
    {
        /// <summary>
        /// Shown for a highlight with no column, and turned back into an empty column name on OK.
        /// </summary>
        private const string AnyColumn = "<Any Column>";

        private readonly DataGridView gridHighlights = new DataGridView
        {
            Name = "gridHighlights", Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(520, 260),
            AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false
        };

        public HighlightsForm(LogFile logFile)
        {
            DialogLayout.Frame(this, "Highlights", 544, 320);

            var column = new DataGridViewComboBoxColumn { Name = "Column", HeaderText = "Column", Width = 150 };
            column.Items.Add(AnyColumn);
            // Empty and repeated display names are left out of the choices.
            column.Items.AddRange(logFile.LogLines.ParserDef.Columns.GetDisplayColumns()
                .Select(c => c.DisplayName).Where(name => !string.IsNullOrEmpty(name)).Distinct().ToArray());
            gridHighlights.Columns.Add("Text", "Text");
            gridHighlights.Columns[0].Width = 250;
            gridHighlights.Columns.Add(column);
            // the colour is the cell's own: a click on it opens the colour picker
            gridHighlights.Columns.Add(new DataGridViewTextBoxColumn { Name = "Colour", HeaderText = "Colour", Width = 100, ReadOnly = true });
            foreach (var highlight in AppConfig.Instance.AppPreferencesConfig.HighlightSetActive.CopyHighlights)
            {
                // A stored column that this log's parser lacks is added as an item, because a
                // combo cell whose value is not among its items raises a data error.
                if (!column.Items.Contains(highlight.Column ?? string.Empty) && !string.IsNullOrEmpty(highlight.Column))
                {
                    column.Items.Add(highlight.Column);
                }
                int row = gridHighlights.Rows.Add(highlight.Text, string.IsNullOrEmpty(highlight.Column) ? AnyColumn : highlight.Column, "");
                // The colour is set as both back and selection colour, so a selected row still
                // shows it. OK reads BackColor back from this style.
                SetColour(gridHighlights.Rows[row].Cells["Colour"].Style, System.Drawing.Color.FromArgb(highlight.A, highlight.R, highlight.G, highlight.B));
            }
            gridHighlights.CellClick += GridHighlights_CellClick;
            Controls.Add(gridHighlights);

            DialogLayout.OkCancel(this, ButtonOK_Click);
        }

        private static void SetColour(DataGridViewCellStyle style, System.Drawing.Color colour)
        {
            style.BackColor = style.SelectionBackColor = colour;
        }

        private void GridHighlights_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores header clicks (row index -1) and clicks outside the colour column.
            if (e.RowIndex < 0 || e.ColumnIndex != gridHighlights.Columns["Colour"].Index)
            {
                return;
            }
            var style = gridHighlights.Rows[e.RowIndex].Cells[e.ColumnIndex].Style;
            using (var dialog = new ColorDialog { Color = style.BackColor })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SetColour(style, dialog.Color);
                }
            }
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            var highlights = gridHighlights.Rows.Cast<DataGridViewRow>().Select(row =>
            {
                var colour = row.Cells["Colour"].Style.BackColor;
                var column = row.Cells["Column"].Value as string;
                // Missing text becomes empty. The AnyColumn entry and a null value both become an
                // empty column name. The alpha value comes from the cell's colour along with R, G
                // and B.
                return new Highlight(colour.A, colour.R, colour.G, colour.B, row.Cells["Text"].Value as string ?? string.Empty,
                    column == AnyColumn ? string.Empty : column ?? string.Empty);
            }).ToList();
            AppConfig.Instance.AppPreferencesConfig.HighlightSetActive.SetHighlights(highlights);
            AppConfig.Instance.XmlWrite();
            DialogResult = DialogResult.OK;
        }
    }
}
