/// <summary>
/// Layout orientation with explicit values: horizontal is zero, vertical is one.
/// </summary>
public enum AdOrientation
{
	HORIZONTAL = 0,
	VERTICAL = 1
}
