// The project's generated term class: one property per term the scripts read, each looked up in
// the language source through LocalizationManager.
namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static string Get(string Term)
		{
			return LocalizationManager.GetTranslation(Term);
		}

		public static string BUY { get { return Get("BUY"); } }
		public static string Yourself { get { return Get("Yourself"); } }
		public static string Points { get { return Get("Points"); } }
		public static string STR_WINNER_TAG { get { return Get("STR_WINNER_TAG"); } }
	}
}
