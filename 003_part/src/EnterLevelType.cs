/// <summary>
/// How a run was entered, as ScoreBoard compares it with ChallengeManger.enterSignType: a normal
/// run is one that joined no challenge.
/// </summary>
public static class EnterLevelType
{
	public const SignType Normal = SignType.NotJoin;
}
