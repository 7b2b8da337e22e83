/// <summary>
/// Animal ids of type 2 animals, as SpawnManager.spawnAnimal reads them from PreyBO.animalID.
/// </summary>
public enum TYPE2RECOURCES
{
	RHINOASSET = 11,
	ELEPHANTASSET = 12
}
