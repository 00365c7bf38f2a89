/*
 * Maps each severity type to one toolbar button and refreshes those buttons from preferences and
 * the active grid form's filters. EnableButtons drives the refresh: it first applies visibility
 * and text from the preference severity filters, then clears every check and re-checks buttons
 * whose severity is excluded by an And NotContains filter on the severity column, and finally sets
 * Enabled on every registered button.
 */
using Bellavex.LogParser;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TelsaRio.UI
{
	public class SeverityButtonStateManager : IEnumerable
	{
		/// <summary>
		/// One button per severity type; Dictionary.Add throws when the same type is added twice.
		/// </summary>
		private Dictionary<SeverityFilter.SeverityTypes, ToolStripButton> _buttons;

		public SeverityButtonStateManager()
		{
			_buttons = new Dictionary<SeverityFilter.SeverityTypes, ToolStripButton>();
		}

		private void SetSeverityButtonsCheckState()
		{
			// Clearing comes first, so with no active form or no usable filter set every button
			// ends unchecked.
			CheckStateClear();

			LogFileGridForm form = Program.AppForm.ActiveLogFileGridForm;
			if (form == null)
				return;

			// The as-cast yields null when CopyFilters returns something other than a FilterSet,
			// which leaves all buttons unchecked.
			FilterSet filters = form.LogFile.Filters.CopyFilters() as FilterSet;
			if (filters == null)
				return;

			foreach (Filter f in filters)
			{
				FilterString fs = f as FilterString;

				if (fs != null)
				{
					// Only And-joined exclusion filters on the parser's severity column count; for
					// example, a severity column NotContains "Debug" filter checks the button for
					// the type that "Debug" maps to.
					if (fs.Column == form.LogFile.LogLines.ParserDef.SeverityColumn && fs.Compare == Filter.CompareTypes.NotContains && fs.AndOr == Filter.AndOrTypes.And)
						SetCheckState(fs.Value);
				}
			}
		}

		public void Add(SeverityFilter.SeverityTypes severityType, ToolStripButton toolstripbutton)
		{
			_buttons.Add(severityType, toolstripbutton);
		}

		public IEnumerator GetEnumerator()
		{
			// Enumeration yields KeyValuePair entries of severity type and button.
			return _buttons.GetEnumerator();
		}

		public void EnableButtons(bool enabled)
		{
			ShowButtonsBasedOnPreferences();

			SetSeverityButtonsCheckState();

			foreach (var item in _buttons)
			{
				item.Value.Enabled = enabled;
			}
		}

		private void ShowButtonsBasedOnPreferences()
		{
			foreach (var item in _buttons)
			{
				ShowButtons(item.Value, item.Key);
			}
		}

		private void CheckStateClear()
		{
			foreach (var button in _buttons)
			{
				button.Value.Checked = false;
			}
		}

		private void SetCheckState(string severityText)
		{
			// Unknown text, a type with no registered button or a null button leaves every check
			// unchanged.
			SeverityFilter f = AppConfig.Instance.AppPreferencesConfig.SeverityFilters.GetSeverityFilter(severityText);
			if (f != null)
			{
				if (!_buttons.ContainsKey(f.SeverityType))
					return;
				ToolStripButton tsb = _buttons[f.SeverityType];
				if (tsb == null)
					return;

				tsb.Checked = true;
			}
		}

		private void ShowButtons(ToolStripButton tsb, SeverityFilter.SeverityTypes type)
		{
			// With no preference filter the button is hidden; otherwise its visibility follows
			// Enabled and the filter text becomes both label and tooltip.
			SeverityFilter f = AppConfig.Instance.AppPreferencesConfig.SeverityFilters.GetSeverityFilter(type);
			if (f != null)
			{
				tsb.Visible = f.Enabled;
				tsb.Text = f.Text;
				tsb.ToolTipText = f.Text;
			}
			else
				tsb.Visible = false;
		}
	}
}
