/*
 * Plain settable properties describing one column: index, header text, width and a calculate-width
 * flag.
 */
using System.Windows.Forms;

namespace TelsaRio.UI
{
	public class PrintColumnInfo
	{
		public float Width { get; set; }
		public string HeaderText { get; set; }
		public int Index { get; set; }
		public bool CalcWidth { get; set; }

		public PrintColumnInfo() { }
	}
}
