/*
 * Moves this object at moveSpeed units per second toward obj's current position, or toward point
 * when obj is null, optionally after delayTimer seconds, and destroys it within 0.1 units of the
 * target if destroyAtDestination is set.
 */
using UnityEngine;

public class MoveTowards : MonoBehaviour {
	public GameObject obj;
	public float moveSpeed = 4.0f;
	public bool destroyAtDestination;
	public bool delayMovement;
	public float delayTimer = 20.0f;
	public Vector3 point = new Vector3(0,0,0);

	private Vector3 _target;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(delayMovement){
			delayTimer -= Time.deltaTime;
		}else{
			// Without a delay the timer is forced below zero so movement starts at once.
			delayTimer = -1;
		}
		if(delayTimer <= 0){
			float step = moveSpeed * Time.deltaTime;
			if(obj != null){
				_target = obj.transform.position;
			}else{
				_target = point;
			}
			
			transform.position = Vector3.MoveTowards(transform.position, _target, step);
			
			//check distance
			checkDistance(_target);
		}
	}

	void checkDistance(Vector3 target){
		float distance = Vector3.Distance(transform.position, target);
		if(distance <= 0.1f && destroyAtDestination){
			Destroy(gameObject);
		}
	}
}
