// Stand-in for EasyMobile.Sharing (Easy Mobile share service; a plain stand-in): with no renderer to
// capture a picture, a share request is printed and kept in Requests.
using System;
using System.Collections.Generic;

namespace EasyMobile
{
    public static class Sharing
    {
        public static readonly List<string> Requests = new List<string>();

        public static void ShareScreenshot(string sharingImage, string shareText, string title)
        {
            string request = sharingImage + ": " + shareText;
            Requests.Add(request);
            Console.WriteLine("[share] " + request);
        }
    }
}
