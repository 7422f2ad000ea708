/*
 * Grows the bar's fill toward toValue while isStart is set, and stops once the fill reaches it.
 */
using UnityEngine;

public class ExpBarControl : MonoBehaviour 
{
	public static ExpBarControl instance;

	public UISprite fg;
	
	public bool isStart = false;
	public float toValue = 0;
	public float fromValue = 0;
	public float time;
	public void Awake()
	{
		instance = this;
	}
	
	void Update () {
		if(isStart)
		{
		    if (fg.fillAmount >= toValue)
                isStart = false;
		    else
		    {
                // Each frame adds (toValue - fromValue) * deltaTime / time, so the span takes
                // about time seconds; 0.2 to 0.8 over 2 s at 0.02 s frames adds 0.006 per frame.
                fg.fillAmount += (toValue - fromValue) / (time/Time.deltaTime);
		    }
		    
		}
		
	}
}
