// Stands in for the Windows Runtime's Windows.ApplicationModel.Resources.ResourceLoader: it reads
// Strings/<name>.resw beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Windows.ApplicationModel.Resources
{
    public class ResourceLoader
    {
        Dictionary<string, string> strings;

        public ResourceLoader(string name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Strings", name + ".resw");
            strings = XDocument.Load(path).Root.Elements("data")
                .ToDictionary(data => (string)data.Attribute("name"), data => (string)data.Element("value"));
        }

        // A key the file lacks gives an empty string, as on Windows.
        public string GetString(string resource)
        {
            return strings.GetValueOrDefault(resource, "");
        }
    }
}
