/*
 * Moves the player toward each clicked or tapped world point at moveSpeed, flipping the sprite to
 * face it; a right click also sets the target and, when the dash is ready, dashes there with a
 * Light on. A dash spends dashTimer from 1 down below 0, then dashCooldown refills over
 * dashInterval seconds, shown on a UI Image named DashBar, before dashTimer is reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

//http://answers.unity3d.com/questions/1188412/running-character-in-opposite-direction.html
public class TapToMove : MonoBehaviour {

	public GameObject moveEffect;

	private const float dashInterval = 5.0f;
	/// <summary>
	/// Starting at dashInterval, together with dashTimer 1, lets the first dash happen immediately.
	/// </summary>
	public float dashCooldown = dashInterval;
	public float moveSpeed = 40.0f;
	public bool moveEnabled = true;
	public bool dashEnabled = true;
	public float dashTimer = 1.0f;
	public float dashModifier = 2.0f;
	
	private bool _isDashing;
	private Vector3 startPos;
	private Vector3 endPos;

	private bool _facingRight = true;

	void Start () {
		startPos = transform.position;
		endPos = transform.position;
		if(!dashEnabled){
			GameObject.Find("DashBarContainer").SetActive(false);
		}
	}
	
	void Update () {

		if(moveEnabled){
			//movement
			detectLeftClick();
			detectRightClick();
			float step = moveSpeed * Time.deltaTime;

			//perform dash
			if(_isDashing){
				GetComponent<Light>().enabled = true;
				step = moveSpeed*dashModifier * Time.deltaTime;
				// As dashTimer falls from 1 to 0 the interpolation factor rises from 0 to 1, so
				// the pull toward endPos strengthens each frame.
				transform.position = Vector3.Lerp(transform.position, endPos, 1-dashTimer);
				dashTimer -= Time.deltaTime;
				if(dashTimer < 0){
					_isDashing = false;
					dashCooldown = 0;
				}
			}

			//recharge dash
			if(dashTimer < 0){
				dashCooldown += Time.deltaTime;
				if(dashCooldown >= dashInterval){
					// With dashInterval 5, dashTimer returns to 1 about five seconds after the
					// dash ends, re-arming it.
					dashTimer = 1;
				}
			}

			//move character
			if(!_isDashing){
				GetComponent<Light>().enabled = false;
				transform.position = Vector3.MoveTowards(transform.position, endPos, step);
			}
		}

		if(dashEnabled){
			//graphical update
			updateDashBar ();
		}
	}
	
	//detects left click
	void detectLeftClick(){
		if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)){
			endPos = transform.position;
			startPos = transform.position;
			setClickedPosition();
			flip ();
		}
	}

	void flip(){
		Vector3 delta = transform.position - endPos;
		Vector3 theScale = transform.localScale;
		// direction is the sign of delta.x: 1 when the target is left of the player, -1 when it is
		// right.
		float direction = delta.x/Mathf.Abs(delta.x);
		if (_facingRight && direction >= 1){
			theScale.x *= -1;
			transform.localScale = theScale;
			_facingRight = !_facingRight;
		}
		if (!_facingRight && direction <= -1){
			theScale.x *= -1;
			transform.localScale = theScale;
			_facingRight = !_facingRight;
		}
	}

	//detects right clicking
	void detectRightClick(){
		if(Input.GetMouseButtonDown(1) && dashEnabled){
			setClickedPosition();
			if(!_isDashing && dashTimer >= 1 && dashCooldown >= dashInterval){ //if chracter has not dashed in dashInterval seconds
				_isDashing = true;
			}
		}
	} //end right click

	void setClickedPosition(){
		Vector3 mousePos = Input.mousePosition;
		// Setting z to the player's distance from the camera makes ScreenToWorldPoint return a
		// point on the player's plane.
		mousePos.z = transform.position.z - Camera.main.transform.position.z;
		endPos = Camera.main.ScreenToWorldPoint(mousePos);
		Instantiate(moveEffect,endPos,Quaternion.identity);
	}

	void updateDashBar(){
		// Fill goes from 0 to 1 as the cooldown recharges; 2.5 s into a 5 s interval it is half
		// full.
		GameObject.Find("DashBar").GetComponent<Image>().fillAmount = dashCooldown/dashInterval;
	}

	IEnumerator SmoothMove() {
		float timeSinceStarted = 0f;
		while (true) {
			timeSinceStarted += Time.deltaTime;
			transform.position = Vector3.Lerp(startPos, endPos, Mathf.SmoothStep(0, 1,timeSinceStarted));
			
			//stop timer when character reaches end position
			if (transform.position == endPos){
				yield break;
			}
			
			// otherwise, continue next frame
			yield return null;
		}
	}

	//public event for enabling movement when dialogue is done displaying
	public void enableMovement(){
		if(!moveEnabled){
			moveEnabled = true;
		}
	}
}
