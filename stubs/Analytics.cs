// Stand-in for the analytics service (Platform.Analytics): each call writes its event to Debug.Log.
using UnityEngine;

namespace Platform
{
    public class Analytics
    {
        public static Analytics Inst = new Analytics();

        public void onEnterSelectFunnel() => Debug.Log("Analytics: enter select");
        public void onLevelFailed(int _stage) => Debug.Log("Analytics: level failed " + _stage);
        public void onLevelCleared(bool _clearedBefore) => Debug.Log("Analytics: level cleared, before " + _clearedBefore);
        public void onLevelClearedFunnel() => Debug.Log("Analytics: level cleared funnel");
    }
}
