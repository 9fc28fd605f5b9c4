/*
 * Turns JSON text into a T with Newtonsoft's default settings.
 */
using Newtonsoft.Json;

namespace DavidUtil
{
    public static class TJson
    {
        public static T Deserialize<T>(string Json)
        {
            return JsonConvert.DeserializeObject<T>(Json);
        }
    }
}
