// Stand-in for the host's MediaPortal.Profile library, which can't be had here.
// A settings file is XML: <profile><section name="..."><entry name="...">value</entry></section></profile>.
// Each file is read once into a cache; SetValue and RemoveEntry change the cache, and SaveCache
// writes the changed files back to disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace MediaPortal.Profile
{
    public class Settings : IDisposable
    {
        static readonly Dictionary<string, Dictionary<string, Dictionary<string, string>>> cache =
            new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
        static readonly HashSet<string> changed = new HashSet<string>();

        readonly string path;
        readonly Dictionary<string, Dictionary<string, string>> sections;

        public Settings(string fileName)
        {
            path = Path.GetFullPath(fileName);
            if (!cache.TryGetValue(path, out sections))
            {
                sections = new Dictionary<string, Dictionary<string, string>>();
                if (File.Exists(path))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(path);
                    foreach (XmlElement section in doc.SelectNodes("/profile/section"))
                    {
                        foreach (XmlElement entry in section.SelectNodes("entry"))
                        {
                            Section(section.GetAttribute("name"))[entry.GetAttribute("name")] = entry.InnerText;
                        }
                    }
                }
                cache[path] = sections;
            }
        }

        Dictionary<string, string> Section(string name)
        {
            Dictionary<string, string> section;
            if (!sections.TryGetValue(name, out section))
            {
                section = new Dictionary<string, string>();
                sections[name] = section;
            }
            return section;
        }

        public string GetValueAsString(string section, string entry, string strDefault)
        {
            string value;
            return Section(section).TryGetValue(entry, out value) ? value : strDefault;
        }

        public void SetValue(string section, string entry, object objValue)
        {
            Section(section)[entry] = objValue == null ? "" : objValue.ToString();
            changed.Add(path);
        }

        public void RemoveEntry(string section, string entry)
        {
            Section(section).Remove(entry);
            changed.Add(path);
        }

        public static void SaveCache()
        {
            foreach (string file in changed)
            {
                XmlWriterSettings format = new XmlWriterSettings();
                format.Indent = true;
                using (XmlWriter writer = XmlWriter.Create(file, format))
                {
                    writer.WriteStartElement("profile");
                    foreach (KeyValuePair<string, Dictionary<string, string>> section in cache[file])
                    {
                        writer.WriteStartElement("section");
                        writer.WriteAttributeString("name", section.Key);
                        foreach (KeyValuePair<string, string> entry in section.Value)
                        {
                            writer.WriteStartElement("entry");
                            writer.WriteAttributeString("name", entry.Key);
                            writer.WriteString(entry.Value);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
            }
            changed.Clear();
        }

        public void Dispose()
        {
        }
    }
}
