namespace ButtonBoxWeb.Commons
{
    /// <summary>
    /// _Config/config.ini beside the exe, as plain [Section] / Key=Value text.
    /// </summary>
    public static class IniFile
    {
        private static readonly string IniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "_Config", "config.ini");

        /// <summary>
        /// The key's value, or "" when the file, the section or the key is absent.
        /// </summary>
        public static string Read(string section, string key)
        {
            List<string> lines = ReadLines();
            int at = FindKey(lines, section, key, out _);
            return at < 0 ? "" : lines[at].Substring(key.Length + 1);
        }

        /// <summary>
        /// Sets one key, creating the folder, file and section as needed and keeping the other keys.
        /// </summary>
        public static void Write(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int at = FindKey(lines, section, key, out int sectionEnd);
            if (at >= 0)
            {
                lines[at] = $"{key}={value}";
            }
            else if (sectionEnd >= 0)
            {
                lines.Insert(sectionEnd, $"{key}={value}");
            }
            else
            {
                lines.AddRange([$"[{section}]", $"{key}={value}"]);
            }

            Directory.CreateDirectory(Path.GetDirectoryName(IniPath));
            File.WriteAllLines(IniPath, lines);
        }

        private static List<string> ReadLines() => File.Exists(IniPath) ? [.. File.ReadAllLines(IniPath)] : [];

        /// <summary>
        /// The key's line, or -1; sectionEnd is the line after the section's last, or -1 without the section.
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            int start = lines.IndexOf($"[{section}]");
            if (start < 0)
            {
                sectionEnd = -1;
                return -1;
            }

            int next = lines.FindIndex(start + 1, l => l.StartsWith("["));
            sectionEnd = next < 0 ? lines.Count : next;
            return lines.FindIndex(start + 1, sectionEnd - start - 1, l => l.StartsWith(key + "="));
        }
    }
}
