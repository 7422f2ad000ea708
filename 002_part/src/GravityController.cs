/*
 * Turns device tilt on Android, or the Horizontal input axis elsewhere, into a smoothed swing
 * value that Update scales by failAngle into curAngleValue while isOver is false. A separate
 * random drift toward targets drawn from randomArea, re-picked after random delays of up to
 * changeTime seconds, keeps its own fields; restart zeroes the smoothed values and clears isOver.
 */
using UnityEngine;

public class GravityController : MonoBehaviour {
	
	public float inputScale = 2f;
	public float changeTime = 2f;

	public float failAngle = 45f; //degrees

	public RandomArea randomArea;

	private float currentTime = 0f;
	private float currentInputHoriz = 0f;
	private float targetOutsideHoriz = 0f;
	private float currentOutsideHoriz = 0f;

	private Transform _transform;
	private bool isOver = true;
	private float curAngleValue = 0;

	// Use this for initialization
	void Start () {
		_transform = transform;
		Screen.sleepTimeout = 0;
		
		isOver = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isOver){
			float swingValue = getSwingValue();
		
			float angled = (swingValue * failAngle);
			
			// Dividing by failAngle undoes the scaling, so curAngleValue is the negated swing: a
			// swing of 0.5 with failAngle 45 gives angled 22.5 and curAngleValue -0.5.
			if(angled < 0){
				curAngleValue = angled / failAngle * -1;
			} else{
				curAngleValue = angled / failAngle * -1;
			}
		}
	}
	
	public float getSwingValue(){
		float result = getInputHoriz();
		
		return result;		
	}
	
	private float getOutsideHoriz(){
		if(Time.time >= currentTime) changeHoriz();
		
		// Each call closes 1% of the gap to the target plus jitter in [-0.1, 0.1], a slow
		// exponential approach.
		currentOutsideHoriz += (targetOutsideHoriz + UnityEngine.Random.Range(-0.1f, 0.1f) - currentOutsideHoriz) * 0.01f;
		
		return currentOutsideHoriz;
	}
	
	private void changeHoriz(){
		// The next target is chosen after a random delay between zero and changeTime seconds.
		currentTime = Time.time + Random.Range(0f, changeTime);
		
		targetOutsideHoriz = UnityEngine.Random.Range(randomArea.minValue, randomArea.maxValue);
		
	}
	
	private float getInputHoriz(){
		float targetIterp = 0;
		
		if(Application.platform == RuntimePlatform.Android){
			// Android reads the accelerometer y axis; other platforms use the inverted Horizontal
			// axis, both scaled by inputScale.
			targetIterp = Input.acceleration.y * inputScale;
		} else{
			targetIterp = -Input.GetAxis("Horizontal") * inputScale;
		}
		
		// Each frame closes 10% of the gap, so from 0 toward a target of 2 it reads 0.2, then
		// 0.38, then 0.542.
		currentInputHoriz += (targetIterp - currentInputHoriz) * 0.1f;
		return currentInputHoriz;
	}

	private void restart(){
		 currentInputHoriz = 0f;
		 targetOutsideHoriz = 0f;
		 currentOutsideHoriz = 0f;
		
		isOver = false;
	}
}
