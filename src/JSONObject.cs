using System.Collections.Generic;

namespace BecomeSDK
{
    /// <summary>
    /// A JSON array of strings; ToString writes it as JSON, with quotes and backslashes escaped.
    /// </summary>
    public class JSONObject
    {
        List<string> list = new List<string>();

        public void Add(string str)
        {
            list.Add(str);
        }

        public override string ToString()
        {
            List<string> items = new List<string>();
            foreach (string str in list)
                items.Add("\"" + str.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
            return "[" + string.Join(",", items) + "]";
        }
    }
}
