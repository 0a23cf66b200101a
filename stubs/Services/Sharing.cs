// Stand-in for the screenshot sharing plug-in: there is no renderer, so the screenshot is a blank texture.
using System;
using UnityEngine;

namespace AppAdvisory.SharingSystem
{
    public static class VSSHARE
    {
        public static event Action<Texture2D> OnScreenshotTaken;

        public static void DOTakeScreenShot() { OnScreenshotTaken?.Invoke(new Texture2D(Screen.width, Screen.height)); }

        public static void DOOpenScreenshotButton() { Console.WriteLine("share: screenshot button shown"); }
    }
}
