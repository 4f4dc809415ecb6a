/*
 * English texts of the game, read once from jsons/strings (key -> text). A key without a text
 * shows the key itself.
 */
using System.Collections.Generic;

public class Strings
{
    static Dictionary<string, string> texts;

    public static string Get(string key)
    {
        if (texts == null)
        {
            texts = LitJson.JsonMapper.ToObject<Dictionary<string, string>>(JSONLoader.OpenFile("jsons/strings"));
        }
        string text;
        return key != null && texts.TryGetValue(key, out text) ? text : key;
    }
}
