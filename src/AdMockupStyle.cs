/// <summary>
/// Two visual styles with fixed values: dark is zero, light is one.
/// </summary>
public enum AdMockupStyle {
	DARK = 0,
	LIGHT = 1
}
