/*
 * Every spawnTimer seconds, instantiates a random prefab from objsToSpawn at a random point just
 * outside one edge of the main camera's view, optionally scaled by 0.75 to 1.5.
 */
using UnityEngine;

public class CameraSpawner : MonoBehaviour {
	public float spawnTimer = 2.0f;
	private float _spawnTimer;

	public GameObject[] objsToSpawn;
	public bool randomSize;

	// Use this for initialization
	void Start () {
		_spawnTimer = spawnTimer;
	}

	// Update is called once per frame
	void Update () {
		_spawnTimer -= Time.deltaTime;
		if(_spawnTimer <= 0 && objsToSpawn.Length > 0){
			int ptr = Random.Range(0,objsToSpawn.Length);
			// Viewport coordinates run 0 to 1 across the screen, so -0.1 and 1.1 place each
			// candidate slightly beyond the top, left, right or bottom edge.
			Vector3[] spawnPoints = { new Vector3(Random.Range(-0.1f, 1.1f),  1.1f, 0), //top
									  new Vector3(-0.1f, Random.Range(-0.1f, 1.1f), 0), //left
									  new Vector3( 1.1f, Random.Range(-0.1f, 1.1f), 0), //right
									  new Vector3(Random.Range(-0.1f, 1.1f), -0.1f, 0)};//bottom
			Vector3 spawnPoint = spawnPoints[Random.Range(0,spawnPoints.Length)];
			spawnPoint = Camera.main.ViewportToWorldPoint(spawnPoint);
			spawnPoint.z = 0;

			GameObject spawn = (GameObject)Instantiate(objsToSpawn[ptr],spawnPoint,Quaternion.identity);
		
			if(randomSize){
				spawn.transform.localScale *= Random.Range(0.75f,1.5f);
			}
			_spawnTimer = spawnTimer;
		}
	}
}
