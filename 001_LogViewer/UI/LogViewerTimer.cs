using System.Windows.Forms;

namespace TelsaRio.UI
{
    /// <summary>
    /// Drives every log file grid: loading, refreshing, filtering and tail reach the grid on its ticks.
    /// </summary>
    public class LogViewerTimer
    {
        /// <summary>
        /// At 250 ms, every grid is polled up to four times a second.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 250 };

        public void StartTimer()
        {
            // Each call adds one more handler, so StartTimer is called once.
            _timer.Tick += (sender, e) => Program.AppForm.LoopOverEveryGridForm(gridForm => gridForm.GridCtrl.TimerEventHandler());
            _timer.Start();
        }
    }
}
