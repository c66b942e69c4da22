public enum MarkerType
{
	Base
}
