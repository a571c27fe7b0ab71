using UnityEngine;

namespace Cyletix
    {
    public static class ScreenHelper
        {
        /// <summary>
        /// Fullscreen takes the display's current resolution. Windowed is windowedWidth wide at
        /// the height the aspect gives, e.g. 1280 at 16:9 gives 720.
        /// </summary>
        public static void ToggleFullscreen(Vector2 aspect, bool fullscreen, int windowedWidth)
            {
            if (fullscreen)
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
            else
                Screen.SetResolution(windowedWidth, (int)(windowedWidth * aspect.y / aspect.x), false);
            }
        }
    }
