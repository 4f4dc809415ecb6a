/*
 * Reads a json file of the Resources folder; null when there is none.
 */
using UnityEngine;

public class JSONLoader
{
    public static string OpenFile(string path)
    {
        TextAsset file = Resources.Load<TextAsset>(path);
        return file == null ? null : file.text;
    }
}
