/// <summary>
/// Encodes gender as fixed integers: unknown is zero, male one, female two.
/// </summary>
public enum AdGender {
	UNKNOWN = 0,
	MALE = 1,
	FEMALE = 2
}
