/*
 * Moves this object by the offset that would centre target in the view of the GameObject named
 * Main Camera, easing with SmoothDamp; velocity keeps SmoothDamp's state between frames.
 */
using UnityEngine;

//https://docs.unity3d.com/ScriptReference/Vector3.SmoothDamp.html
//http://answers.unity3d.com/questions/908663/make-camera-follow-an-object.html
public class SmoothFollow : MonoBehaviour {
	public float dampTime = 0.15f;
	public Transform target;
	private Vector3 velocity = Vector3.zero;
	
	void Update () 
	{
		if (target)
		{

			Vector3 point = GameObject.Find("Main Camera").GetComponent<Camera>().WorldToViewportPoint(target.position);
			Vector3 delta = target.position - GameObject.Find("Main Camera").GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
			Vector3 destination = transform.position + delta;
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	} 
}
