// Stand-ins for plug-ins of the Unity project that cannot be had here: TextMesh Pro (TMPro),
// Spine (a renderer: it only keeps which animation plays), the Facebook SDK (analytics: events are
// kept in a list and written to the console), MasterAudio and I2 Localization (imported, unused).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}

namespace Spine
{
    public class AnimationState
    {
        public string playing;
        public void ClearTrack(int trackIndex) { playing = null; }
        public void SetAnimation(int trackIndex, string animationName, bool loop) { playing = animationName; }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        // Built when an animation is first named.
        public Spine.AnimationState AnimationState { get; private set; }

        public string AnimationName
        {
            get => AnimationState?.playing;
            set { AnimationState ??= new Spine.AnimationState(); AnimationState.SetAnimation(0, value, true); }
        }
    }
}

namespace Facebook.Unity
{
    public static class FB
    {
        public static readonly List<(string name, Dictionary<string, object> parameters)> events = new();

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            events.Add((logEvent, parameters));
            Console.WriteLine("analytics: " + logEvent + " " + string.Join(", ", (parameters ?? new()).Select(p => p.Key + "=" + p.Value)));
        }
    }
}

namespace DarkTonic.MasterAudio { }

namespace I2.Loc { }
