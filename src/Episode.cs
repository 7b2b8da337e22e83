/// <summary>
/// Episodes, numbered from 1 like UserPrefs.currentEpisode.
/// </summary>
public enum Episode
{
	IceAge = 1,
	Dinosaurs = 2,
	Apocalypic = 3
}
