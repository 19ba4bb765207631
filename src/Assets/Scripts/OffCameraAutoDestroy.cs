using UnityEngine;

public class OffCameraAutoDestroy : MonoBehaviour {
	public float destroyTimer = 5.0f;
	private float _destroyTimer;
	private SpriteRenderer sprite;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<SpriteRenderer>();
		_destroyTimer = destroyTimer;
	}
	
	// Update is called once per frame
	void Update () {
		//decrement timer if not visible
		if(!sprite.isVisible){
			_destroyTimer -= Time.deltaTime;
		}else{
			// Becoming visible restarts the full countdown, so only destroyTimer seconds of
			// continuous off-screen time destroy the object.
			_destroyTimer = destroyTimer;
		}

		//destroy obj
		if(_destroyTimer <= 0){
			Destroy(gameObject);
		}

	}
}
