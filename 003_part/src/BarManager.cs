/*
 * Drives a countdown bar for the egg named by the parent object. The Set methods load the egg's
 * total time and the remaining seconds. While the egg is hatching but not yet hatched, Update
 * ticks the remaining time down, refreshing the fill, the saved value and the list item once per
 * second, then ends the hatch at zero.
 */
using UnityEngine;

public class BarManager : MonoBehaviour {
	
	float HatchTime=0f;
	/// <summary>
	/// -100 marks that no countdown is running, and Update acts only above it.
	/// </summary>
	float leftHatchTime=-100f;
	float UpGradeTime=0f;
	float leftUpGradeTime=-100f;

	/// <summary>
	/// Starts at 1 so the first ticking frame refreshes at once.
	/// </summary>
	float waitTime=1f;


	public void SetHatchTime(float time)
	{
		// Scaled by 60 so the total matches the seconds that Update subtracts from leftHatchTime.
		HatchTime=PetEggManager.GetInstance().GetPetEgg(transform.parent.name).hatchTime*60;
		leftHatchTime=time;
	}

	public void SetUpGradeTime(float time)
	{
		UpGradeTime=PetEggManager.GetInstance().GetPetEgg(transform.parent.name).upGradeTime*60;
		leftUpGradeTime=time;
	}

	// Update is called once per frame
	void Update () {
		if(PetEggManager.GetInstance().GetPetEgg(transform.parent.name).is1Hatching==1
		   &&PetEggManager.GetInstance().GetPetEgg(transform.parent.name).is1Hatched==0)
		{
			if(leftHatchTime>0)
			{
				waitTime+=Time.deltaTime;
				leftHatchTime-=Time.deltaTime;

				if(waitTime>=1)
				{
					waitTime=0;
		       
			       // A HatchTime of 300 with 150 seconds left gives a fill of 0.5.
			       gameObject.GetComponent<UISprite>().fillAmount=leftHatchTime/(HatchTime);
				
						PlayerPrefs.SetString("leftHatchTime"+transform.parent.name, MD5Code.Encode(leftHatchTime.ToString()));
				transform.parent.GetComponent<PetEggUIListItem>().RefreshBar(float.Parse(MD5Code.Decode(PlayerPrefs.GetString("leftHatchTime"+transform.parent.name))));
				}
			}
			else if(leftHatchTime>-100&&leftHatchTime<=0)
			{
				PetEggManager.GetInstance().HatchEnd(transform.parent.name);
				transform.parent.GetComponent<PetEggUIListItem>().Refresh(false);
				gameObject.SetActive(false);
				leftHatchTime=-100f;
			}
		}

	}
}
