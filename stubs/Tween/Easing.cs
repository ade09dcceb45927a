// Stand-in for the easing curves of the tweening plug-ins: plain curves that start at 0 and end at 1.
using System;

namespace StandIn
{
    internal static class Easing
    {
        /// <summary>Eased progress for a curve named like "linear", "insine", "outexpo" (case and an "ease" prefix ignored).</summary>
        public static float Apply(string name, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            string n = name.ToLowerInvariant();
            if (n.StartsWith("ease")) n = n.Substring(4);
            double x = t;
            switch (n)
            {
                case "insine": return (float)(1 - Math.Cos(x * Math.PI / 2));
                case "inoutsine": return (float)(-(Math.Cos(Math.PI * x) - 1) / 2);
                case "outquad": return (float)(1 - (1 - x) * (1 - x));
                case "outexpo": return (float)(1 - Math.Pow(2, -10 * x));
                case "inback": { const double c = 1.70158; return (float)((c + 1) * x * x * x - c * x * x); }
                case "inbounce": return 1f - OutBounce(1 - x);
                case "outelastic": return (float)(Math.Pow(2, -10 * x) * Math.Sin((10 * x - 0.75) * (2 * Math.PI / 3)) + 1);
                case "spring": return (float)(1 - Math.Cos(x * Math.PI * 2.5) * Math.Pow(1 - x, 2.2));
                default: return t;
            }
        }

        /// <summary>Counts a tween's delay down by this frame's time: true while it still waits; on the frame it ends,
        /// dt is left holding the part of the frame after the delay.</summary>
        public static bool Waiting(ref float delay, ref float dt)
        {
            if (delay <= 0f) return false;
            delay -= dt;
            if (delay > 0f) return true;
            dt = -delay;
            delay = 0f;
            return false;
        }

        static float OutBounce(double x)
        {
            const double n = 7.5625, d = 2.75;
            if (x < 1 / d) return (float)(n * x * x);
            if (x < 2 / d) { x -= 1.5 / d; return (float)(n * x * x + 0.75); }
            if (x < 2.5 / d) { x -= 2.25 / d; return (float)(n * x * x + 0.9375); }
            x -= 2.625 / d;
            return (float)(n * x * x + 0.984375);
        }
    }
}
