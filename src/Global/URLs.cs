/*
 * Holds the iOS and Android store rating links and a Facebook page link as static strings.
 */
using UnityEngine;

namespace Global
{
    public class URLs : MonoBehaviour
    {
        public static string RATE_IOS = "https://itunes.apple.com/app/idYOUR_APP_ID?ls=1&mt=8";
        public static string RATE_AND = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID";
        public static string FACEBOOK = "https://www.facebook.com/YOUR_PAGE";
    }
}
