using Microsoft.Win32;

namespace TelsaRio.UI
{
    /// <summary>
    /// Int values under a registry root; a path is the key's path and the value's name, joined by '\'.
    /// </summary>
    public class BellavexRegistry
    {
        private readonly RegistryKey _root;

        public BellavexRegistry(RegistryKey root)
        {
            _root = root;
        }

        public int? GetInt(string path)
        {
            // The path must contain '\'. Without one, split is -1 and Substring(0, -1) throws.
            int split = path.LastIndexOf('\\');
            using (var key = _root.OpenSubKey(path.Substring(0, split)))
            {
                var value = key == null ? null : key.GetValue(path.Substring(split + 1));
                // A value that is missing, or is stored as anything but an int, gives null.
                return value is int ? (int?)value : null;
            }
        }

        public void SetInt(string path, int value)
        {
            int split = path.LastIndexOf('\\');
            // CreateSubKey creates any missing keys on the path. The value is always written as a
            // DWORD.
            using (var key = _root.CreateSubKey(path.Substring(0, split)))
            {
                key.SetValue(path.Substring(split + 1), value, RegistryValueKind.DWord);
            }
        }
    }
}
