/// <summary>
/// Four operation codes with fixed values 0 through 3.
/// </summary>
public enum mmFunc
{
	order_n = 0,
	order_time = 1,
	query = 2,
	unsubscribe = 3,
}
