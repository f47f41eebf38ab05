/*
 * Spawns one copy of EnemyToSpawn at this object's position, as its child, SpawnTime seconds after
 * Start.
 */
using System ;
using UnityEngine;
using Boo.Lang.Runtime ;

[Serializable]
public class BenchmarkSpawner : MonoBehaviour
{
	public int SpawnTime ;
	
	public GameObject EnemyToSpawn ;
	
	public virtual void Start()
	{
		Invoke("SpawnEnemy",SpawnTime);
	}
	
	public virtual void SpawnEnemy()
	{
		Instantiate ( EnemyToSpawn , transform.position , Quaternion.identity , transform ) ;
	}
	
	public virtual void Main()
	{
	}
}
