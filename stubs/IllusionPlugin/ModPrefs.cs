// Stand-in for the plug-in loader's preference store: [section] and name=value lines of an INI
// file in the game's folder.
using System.Collections.Generic;
using System.IO;

namespace IllusionPlugin
{
    public static class ModPrefs
    {
        const string FILE = "UserData\\modprefs.ini";

        public static bool GetBool(string section, string name, bool defaultValue, bool autoSave)
        {
            List<string> lines = new List<string>(File.Exists(FILE) ? File.ReadAllLines(FILE) : new string[0]);
            string header = "[" + section + "]";
            string current = null;
            int sectionLine = -1;

            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();

                if (line.StartsWith("["))
                {
                    current = line;
                    if (line == header)
                        sectionLine = i;
                }
                else if (current == header && line.StartsWith(name + "="))
                    return bool.Parse(line.Substring(name.Length + 1));
            }

            if (autoSave)
            {
                if (sectionLine < 0)
                {
                    lines.Add(header);
                    sectionLine = lines.Count - 1;
                }
                lines.Insert(sectionLine + 1, name + "=" + defaultValue);
                File.WriteAllLines(FILE, lines.ToArray());
            }
            return defaultValue;
        }
    }
}
