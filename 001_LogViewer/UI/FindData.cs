using Bellavex.LogParser;

namespace TelsaRio.UI
{
    /// <summary>
    /// What the Find tab remembers, kept across restarts by its item manager.
    /// </summary>
    public class FindData
    {
        /// <summary>
        /// A single manager is shared by every Find form. "Find" is the name its items are kept
        /// under.
        /// </summary>
        public static ItemManager<FindData> ItemManager { get; } = new ItemManager<FindData>("Find");

        /// <summary>
        /// FindText starts empty rather than null, so it can be read before anything is loaded.
        /// </summary>
        public string FindText { get; set; } = string.Empty;

        public int SelectedFindTab { get; set; }

        public bool SearchUp { get; set; }

        public bool MatchCase { get; set; }
    }
}
