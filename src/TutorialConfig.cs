using System.Collections.Generic;

/// <summary>
/// The tutorial's pages in order (keys start at 1; the Welcome page is added apart), where their
/// images are cached and the I2 terms of their titles.
/// </summary>
public static class TutorialConfig
{
	public const string CACHE_PREFIX = "tutorial_";
	public const string EXTENSION = ".png";

	public const string WELCOME_SUBSCREEN_TITLE = "TUTORIAL_WELCOME_TITLE";
	public const string COMBINATIONS_SUBSCREEN_TITLE = "TUTORIAL_COMBINATIONS_TITLE";
	public const string MELDS_SUBSCREEN_TITLE = "TUTORIAL_MELDS_TITLE";
	public const string BREAKS_SUBSCREEN_TITLE = "TUTORIAL_BREAKS_TITLE";
	public const string EXCHANGES_SUBSCREEN_TITLE = "TUTORIAL_EXCHANGES_TITLE";
	public const string POINTS_SUBSCREEN_TITLE = "TUTORIAL_POINTS_TITLE";
	public const string STEALS_SUBSCREEN_TITLE = "TUTORIAL_STEALS_TITLE";
	public const string CLOSING_SUBSCREEN_TITLE = "TUTORIAL_CLOSING_TITLE";

	public static readonly Dictionary<int, TutorialScreenUI.Tutorials> TutorialStrings = new Dictionary<int, TutorialScreenUI.Tutorials>
	{
		{ 1, TutorialScreenUI.Tutorials.Combinations },
		{ 2, TutorialScreenUI.Tutorials.Melds },
		{ 3, TutorialScreenUI.Tutorials.Breaks },
		{ 4, TutorialScreenUI.Tutorials.Exchanges },
		{ 5, TutorialScreenUI.Tutorials.Points },
		{ 6, TutorialScreenUI.Tutorials.Steals },
		{ 7, TutorialScreenUI.Tutorials.Closing }
	};
}
