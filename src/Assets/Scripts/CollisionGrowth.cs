/*
 * Grows this sprite by eating smaller colliding objects, lerping its scale from _initialScale to
 * _targetScale by the fraction currentGrowth/growthTarget and resizing a scene object named
 * GrowthCircle from the same values. Once that fraction reaches 1, Update recolours the circle and
 * sends growthMax to SceneFadeInOut every frame, and that class ignores repeat loads. Touching any
 * trigger whose name contains LevelEnder also loads the next level.
 */
using UnityEngine;
using System.Collections;

public class CollisionGrowth : MonoBehaviour {
	public float growthTarget = 5.0f;
	public Vector3 initialScale;
	public Vector3 targetScale;

	public bool useSpecifiedScaling;
	private Vector3 _initialScale;
	private Vector3 _targetScale;
	
	private float currentGrowth;
	public bool showGrowthCircle = true;

	private GameObject _circle;

	// Use this for initialization
	void Start () {
		_circle = GameObject.Find("GrowthCircle");
		if(useSpecifiedScaling){
			_initialScale = initialScale;
			_targetScale = targetScale;
		}else{
			_initialScale = transform.localScale;
			_targetScale = _circle.transform.localScale;
		}


		if(!showGrowthCircle){
			SpriteRenderer render = _circle.GetComponent<SpriteRenderer>();
			render.color = new Color(1f,1f,1f,0f);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(currentGrowth >= growthTarget){

			//switch color
			SpriteRenderer render = _circle.GetComponent<SpriteRenderer>();
			render.color = new Color ((44f/255f), (178f/255f), (153f/255f), 1f);

			GameObject.Find("SceneController").GetComponent<SceneFadeInOut>().SendMessage("growthMax");
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if(coll.gameObject.tag != "Immune"){
			float collMag = coll.gameObject.GetComponent<SpriteRenderer>().bounds.size.magnitude;
			float imMag = GetComponent<SpriteRenderer>().bounds.size.magnitude;
			
			// Size is compared by the diagonal of each sprite's bounds, so only strictly smaller
			// objects are eaten.
			if (collMag < imMag){
				currentGrowth ++;
				GameObject obj = GameObject.Find("CrunchEffect");
				if (obj != null) {
					obj.GetComponent<AudioSource>().Play();
				}
				Destroy(coll.gameObject);
				

				float per = currentGrowth/growthTarget;
				Vector3 newScale = transform.localScale;
				float direction = newScale.x/Mathf.Abs(newScale.x);

				// With growthTarget 5 and two objects eaten, per is 0.4, giving a scale 40% of the
				// way to _targetScale; the sign of x is then restored so the facing is kept.
				newScale = Vector3.Lerp(_initialScale,_targetScale,per);
				newScale.x *= direction;
				transform.localScale = newScale;
				

				newScale.x = Mathf.Abs(newScale.x);

				


				_circle.transform.localScale = Vector3.Lerp(_targetScale, newScale, per);
			}
		}
	}

	void OnTriggerStay2D(Collider2D coll){
		if(coll.gameObject.name.Contains("LevelEnder")){
			GameObject.Find("SceneController").GetComponent<SceneFadeInOut>().LoadNextLevel();
		}

	}

	IEnumerator DeactivateAnimator() {
		GetComponent<Animator> ().enabled = false;
		yield return null;
	}

}
