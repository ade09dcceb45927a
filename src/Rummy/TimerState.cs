/*
 * Tracks which timer runs: none, the main one, a secondary one or the declare timer.
 */
using UnityEngine;

namespace Rummy
{
	public enum TimerState
	{
        Stop,
        Running,
        SecondryTimerRunning,
        DeclareTimeRunning
    }
}
