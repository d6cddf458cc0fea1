/// <summary>
/// Horizontal anchoring choices; values are implicit, so reordering members changes their numbers.
/// </summary>
public enum AdHorizontalPosition {
	CENTER_HORIZONTAL,
	LEFT,
	RIGHT
}
