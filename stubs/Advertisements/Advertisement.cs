// Stand-in for the Unity Ads plug-in (legacy API without placement ids): no ad is ever ready, and
// Show only logs a line.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => false;

        public static void Show() { Console.Out.WriteLine("Advertisement.Show: no ad"); }
    }
}
