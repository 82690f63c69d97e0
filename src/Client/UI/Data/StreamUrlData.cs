using System.Collections.Generic;
using UnityEngine;

namespace Client.UI.Data
{
    /// <summary>
    /// The stream reply's map of source label to URL, kept in the reply's order.
    /// </summary>
    public class StreamUrlData
    {
        private Dictionary<string, string> _urlMap = new Dictionary<string, string>();
        private List<string> _urlList = new List<string>();

        public StreamUrlData(AndroidJavaObject data)
        {
            if (data != null)
            {
                int size = data.Call<int>("getUrlMapSize");
                for (int i = 0; i < size; i++)
                {
                    string label = data.Call<string>("getUrlLabel", i);
                    string url = data.Call<string>("getUrl", i);
                    if (label != null && !_urlMap.ContainsKey(label))
                    {
                        _urlMap.Add(label, url);
                        _urlList.Add(url);
                    }
                }
            }
        }

        public Dictionary<string, string>.Enumerator GetMapEnumerator()
        {
            return _urlMap.GetEnumerator();
        }

        /// <summary>
        /// The source panel's buttons are named Btn1..BtnN and filled in map order, so index 1 is
        /// the first entry. Out of range gives an empty string.
        /// </summary>
        public string GetUrlByIndex(int index)
        {
            if (index >= 1 && index <= _urlList.Count)
            {
                return _urlList[index - 1];
            }
            return string.Empty;
        }
    }
}
