/// <summary>
/// Animal ids of type 1 animals, as SpawnManager.spawnAnimal reads them from PreyBO.animalID.
/// </summary>
public enum TYPE1RECOURCES
{
	BEARASSET = 2
}
