/*
 * Names the Rummy variants: points, deals, pool, raise and classic.
 */
namespace Rummy
{
	public enum TypeOfRummy
	{
		POINTS_RUMMY,
		DEALS_RUMMY,
		POOL_RUMMY,
		RAISE_RUMMY,
		CLASSIC
    }
}
