/*
 * Lets the user keep named copies of a log file's filters in AppConfig's filter sets. Save and
 * Rename store a set, add its name to the filters MRU list and reload the names through FillList,
 * while Delete removes one and reloads. Apply hands a copy of the chosen set to the log file's
 * filters, adds its name to the MRU list and sets DialogResult to OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// Filters > Manage: the saved filter sets. Saves the log file's current filters under a name, applies, renames
    /// and deletes them; they are kept in AppConfig.xml.
    /// </summary>
    public class ManageFiltersForm : BellavexForm
    {
        private readonly LogFile _logFile;
        private readonly ListBox listBoxFilterSets = new ListBox { Name = "listBoxFilterSets", Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(220, 160) };
        private readonly TextBox textBoxName = new TextBox { Name = "textBoxName", Location = new System.Drawing.Point(12, 180), Width = 220 };

        public ManageFiltersForm(LogFile logFile)
        {
            _logFile = logFile;
            DialogLayout.Frame(this, "Manage Filters", 340, 215);
            Controls.Add(listBoxFilterSets);
            Controls.Add(textBoxName);
            AddButton("buttonSave", "&Save Current", 12, ButtonSave_Click);
            AddButton("buttonApply", "&Apply", 45, ButtonApply_Click);
            AddButton("buttonRename", "&Rename", 78, ButtonRename_Click);
            AddButton("buttonDelete", "&Delete", 111, ButtonDelete_Click);
            CancelButton = AddButton("buttonClose", "&Close", 177, (sender, e) => Close());
            // Picking a name copies it into the name box. When the selection goes away, as when
            // FillList clears the items, SelectedName is null and the box keeps its text.
            listBoxFilterSets.SelectedIndexChanged += (sender, e) => textBoxName.Text = SelectedName ?? textBoxName.Text;
            FillList();
        }

        private Button AddButton(string name, string text, int top, EventHandler click)
        {
            return DialogLayout.AddButton(this, name, text, new System.Drawing.Point(245, top), click);
        }

        private static FilterSets<FilterSet> FilterSets
        {
            get { return (FilterSets<FilterSet>)AppConfig.Instance.FilterSets; }
        }

        private string SelectedName
        {
            get { return listBoxFilterSets.SelectedItem as string; }
        }

        private void FillList()
        {
            listBoxFilterSets.Items.Clear();
            listBoxFilterSets.Items.AddRange(FilterSets.FilterSetList.Select(set => set.Name).ToArray());
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name saves nothing; otherwise the name is trimmed, so '
            // errors ' is stored as 'errors'.
            if (string.IsNullOrWhiteSpace(textBoxName.Text))
            {
                return;
            }
            // The set stored is the result of CopyFilters, not the log file's own Filters object.
            var filterSet = (FilterSet)_logFile.Filters.CopyFilters();
            filterSet.Name = textBoxName.Text.Trim();
            FilterSets.SetFilterSet(filterSet);
            AppConfig.Instance.AppPreferencesConfig.FiltersMRUList.AddItem(filterSet.Name);
            FillList();
        }

        private void ButtonApply_Click(object sender, EventArgs e)
        {
            var filterSet = SelectedName == null ? null : FilterSets.GetFilterSet(SelectedName);
            if (filterSet != null)
            {
                // The log file is given filterSet.Copy() rather than the stored set object itself.
                _logFile.Filters.ApplyFilter(filterSet.Copy());
                AppConfig.Instance.AppPreferencesConfig.FiltersMRUList.AddItem(filterSet.Name);
                DialogResult = DialogResult.OK;
            }
        }

        private void ButtonRename_Click(object sender, EventArgs e)
        {
            var filterSet = SelectedName == null ? null : FilterSets.GetFilterSet(SelectedName) as FilterSet;
            if (filterSet == null || string.IsNullOrWhiteSpace(textBoxName.Text))
            {
                return;
            }
            // The renamed set is built from the old one with only the name replaced; the old name
            // is removed before the new set is stored.
            var renamed = new FilterSet(filterSet) { Name = textBoxName.Text.Trim() };
            FilterSets.RemoveFilterSet(filterSet.Name);
            FilterSets.SetFilterSet(renamed);
            AppConfig.Instance.AppPreferencesConfig.FiltersMRUList.AddItem(renamed.Name);
            FillList();
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            // With nothing selected, Delete does nothing.
            if (SelectedName != null)
            {
                FilterSets.RemoveFilterSet(SelectedName);
                FillList();
            }
        }
    }
}
