// Stand-in for the JsonData.TryGetValue member of the LitJson build the game shipped with;
// LitJson 0.19 from NuGet lacks it.
using System.Collections;

namespace LitJson
{
    public static class JsonDataTryGetValue
    {
        public static bool TryGetValue(this JsonData data, string key, out JsonData value)
        {
            value = data.IsObject && ((IDictionary)data).Contains(key) ? data[key] : null;
            return value != null;
        }
    }
}
