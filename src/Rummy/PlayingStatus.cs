/*
 * A two-state flag for whether play is stopped or running, where Stop is the default value 0.
 */
namespace Rummy
{
	public enum PlayingStatus
	{
		Stop,
		Running
	}
}
