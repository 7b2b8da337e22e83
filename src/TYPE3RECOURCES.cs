/// <summary>
/// Animal ids of type 3 animals, as SpawnManager.spawnAnimal reads them from PreyBO.animalID.
/// SpawnManager has no sabertooth branch.
/// </summary>
public enum TYPE3RECOURCES
{
	SABERTOOTHTYPE1ASSET = 16,
	VELOCIRAPTORTYPE1ASSET = 17
}
