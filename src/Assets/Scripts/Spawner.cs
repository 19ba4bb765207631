/*
 * Every spawnTimer seconds, instantiates objToSpawn at this object's position, optionally scaled
 * up by a random factor from 1.0 to 1.5; nothing spawns while objToSpawn is null.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
	public float spawnTimer = 2.0f;
	private float _spawnTimer;

	public GameObject objToSpawn;
	public bool randomSize;

	// Use this for initialization
	void Start () {
		_spawnTimer = spawnTimer;
	}

	// Update is called once per frame
	void Update () {
		_spawnTimer -= Time.deltaTime;
		if(_spawnTimer <= 0 && objToSpawn != null){
		
			GameObject spawn = (GameObject)Instantiate(objToSpawn,transform.position,Quaternion.identity);
		
			if(randomSize){
				spawn.transform.localScale *= Random.Range(1.0f,1.5f);
			}
			_spawnTimer = spawnTimer;
		}
	}
}
