/// <summary>
/// Ids for SoundManager.PlayPreySound, apart from the ids the animal scripts pass as numbers.
/// </summary>
public enum TYPE3PREYSOUND
{
	VELOCIRAPTORMOVING = 34
}
