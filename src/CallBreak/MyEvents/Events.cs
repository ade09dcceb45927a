/*
 * Exposes one static delegate that returns an object, and it stays null until some code assigns
 * it.
 */
using System;
using UnityEngine;

namespace CallBreak.MyEvents
{
    public static class Events
    {
        public static Func<object> GetScript;
    }
}
