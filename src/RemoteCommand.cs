/// <summary>
/// Commands for a remote device; CastleRepaired is the only one defined.
/// </summary>
public enum RemoteCommand
{
	CastleRepaired
}
