/// <summary>
/// Holds the PlayerPrefs key that Program reads the chosen partner from.
/// </summary>
public static class ConstantIdentifiers
{
    public const string Selected_Partner = "Selected_Partner";
}
