using System.Collections.Generic;
using System.IO;

namespace Velvotec
{
    // An INI file of [section] lines and key=value lines
    public class IniFile
    {
        private string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        // The key's value, or "" when it is absent
        public string IniReadValue(string section, string key)
        {
            List<string> lines = Load();
            int end;
            int i = Find(lines, section, key, out end);
            return i < 0 ? "" : lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        // Sets the key, adding the section, the key or the file where they are missing
        public void IniWriteValue(string section, string key, string value)
        {
            List<string> lines = Load();
            int end;
            int i = Find(lines, section, key, out end);
            if (i >= 0)
                lines[i] = key + "=" + value;
            else if (end >= 0)
                lines.Insert(end, key + "=" + value);
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            File.WriteAllLines(path, lines.ToArray());
        }

        private List<string> Load()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        // The line of the key in the section, or -1; end is the line after the section's last
        // key (-1 when there is no such section)
        private static int Find(List<string> lines, string section, string key, out int end)
        {
            end = -1;
            bool inside = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string text = lines[i].Trim();
                if (text.StartsWith("["))
                {
                    if (inside)
                        return -1;
                    inside = text == "[" + section + "]";
                    if (inside)
                        end = i + 1;
                }
                else if (inside && text.Length > 0)
                {
                    int eq = text.IndexOf('=');
                    if (eq > 0 && text.Substring(0, eq).Trim() == key)
                        return i;
                    end = i + 1;
                }
            }
            return -1;
        }
    }
}
