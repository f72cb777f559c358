/// <summary>
/// Values of GameGlobal.VoiceType.
/// </summary>
public static class CommonCareerVoiceType
{
    public const int WOMAN = 1;
    public const int MAN = 2;
}
