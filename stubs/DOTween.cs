// Stand-in for DOTween (DG.Tweening): no animation; it notes which tween id now plays on each
// target, for the host's screen.
using System.Collections.Generic;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly Dictionary<object, object> playing = new Dictionary<object, object>();

        public static int Restart(object _target, object _id, bool _includeDelay = true)
        {
            playing[_target] = _id;
            return 1;
        }

        public static int Play(object _target, object _id)
        {
            playing[_target] = _id;
            return 1;
        }

        public static object PlayingId(object _target) => playing.TryGetValue(_target, out var id) ? id : null;
    }
}
