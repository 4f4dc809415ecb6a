// Stand-in for the Steamworks.NET binding: there is no Steam overlay, the call logs its URL.
using System;

namespace Steamworks
{
    public static class SteamFriends
    {
        public static void ActivateGameOverlayToWebPage(string pchURL) { Console.Out.WriteLine("Steam overlay: " + pchURL); }
    }
}
