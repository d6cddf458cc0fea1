/// <summary>
/// Vertical anchoring choices; implicit values start at zero with center vertical.
/// </summary>
public enum AdVerticalPosition {
	CENTER_VERTICAL,
	TOP,
	BOTTOM
}
