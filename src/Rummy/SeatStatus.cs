/*
 * Marks a seat as Empty, which is the default value 0, or as Allowed.
 */
namespace Rummy
{
	public enum SeatStatus
	{
		Empty,
		Allowed
	}
}
