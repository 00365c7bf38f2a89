namespace TelsaRio.UI
{
    /// <summary>
    /// Hook for an automated UI testing library; none ships with the program.
    /// </summary>
    public static class AutomatedUITesting
    {
        /// <summary>
        /// Does nothing, so callers can always call it.
        /// </summary>
        public static void DynamicallyLoadTestingDllIfPresent()
        {
        }
    }
}
