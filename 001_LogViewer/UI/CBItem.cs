/*
 * Holds a name and duration; ToString returns Name for display.
 */
namespace TelsaRio.UI
{
	public class CBItem
	{
		public int Duration { get; set; }
		public string Name { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
