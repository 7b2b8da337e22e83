/// <summary>
/// Ids for SoundManager.PlayPreySound, apart from the ids the animal scripts pass as numbers.
/// </summary>
public enum TYPE2PREYSOUND
{
	RHINOMOVING = 32,
	ELEPHANTMOVING = 33
}
