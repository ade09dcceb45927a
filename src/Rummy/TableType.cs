/*
 * Names table formats. None comes last, so it is 4, and an unset field reads as Classic.
 */
namespace Rummy
{
	public enum TableType
	{
		Classic,
		Deal,
		Pool,
		Bet,
		None
	}
}
