/// <summary>
/// Planet kinds; an unset planetType is Earth, which matches the "earth" sprite name the tests
/// expect.
/// </summary>
public enum PlanetType {
	Earth,
	Mars
}
