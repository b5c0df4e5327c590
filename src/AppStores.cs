/// <summary>
/// Serializable list of app store targets, plus a no-ads option.
/// </summary>
[System.Serializable]
public enum AppStores
{
	google,
	amazon,
	ios,
	slideme,
	opera,
	samsung,
	mobango,
	noAds,
}
