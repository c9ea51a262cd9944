/// <summary>
/// Three item identifiers with fixed values 0 through 2.
/// </summary>
public enum ItemId
{
	item1 = 0,
	item2 = 1,
	item3 = 2,
}
