/// <summary>
/// The player's profile, shared by every scene. MenuScript.Awake loads each field from (or writes its
/// starting value to) the PlayerPrefs key of the same name.
/// </summary>
public class PlayerInfo {
	public static int level, coins, energy, shortcuts, stops, slowDowns, removeQuestion, tokens, speedUps;
	public static int expiriance, prevLevelExp, totalExpiriance, gamesWon, answeredQuestions;
	public static string name = string.Empty, fBookId = string.Empty;
	public static bool unlimitedEnergy, removeAdds;
}
