/*
 * Names the background-music and sound-effect clips as static string fields, so that code can
 * refer to a field instead of a literal; the fields are not readonly and can be reassigned at run
 * time.
 */
using UnityEngine;

namespace Global
{
    public class SOUND
    {
        
        public static string BGM_GAME           = "bgm2";

        public static string SFX_BTN0           = "ui_click";
        public static string SFX_BTN1           = "";
        public static string SFX_POPUP0         = "";
        public static string SFX_POPUP1         = "";

        public static string SFX_TRAP     = "trap";
        public static string SFX_WARP     = "warp";
        public static string SFX_STAR1     = "star1";

        public static string SFX_STAR2     = "star2";
        public static string SFX_STAR3     = "star3";
        public static string SFX_ADD     = "add2";
        public static string SFX_MOVE     = "move";
        public static string SFX_OVER     = "over";

        public static string SFX_CLEAR     = "clear";
    }
}
