public enum RemoteCommand
{
	CastleRepaired
}
