/*
 * Turns a button into a one-time reward claim for its level, once the shared point total in
 * RedEnvolopeUI reaches needpoint. The claimed state is stored in PlayerPrefs under "isConverted"
 * plus the level name, and Update re-reads it every frame to toggle the glow and the grey mask.
 * OnPress grants the reward through WordConfig.addUserItem and shows it as a tip, or, while
 * locked, shows showObj for as long as the press lasts.
 */
using UnityEngine;
using Spine;

public class ConversionBtn : MonoBehaviour
{

		public GameObject showObj;
		public GameObject glowObj;
		public GameObject disableMask;
		bool isCanConvert=false;
		bool isConverted;
		public ConvertLevel curlevel;
		public int needpoint;
		/// <summary>
		/// Indexed by the ConvertLevel value cast to int, so the enum order must match these five
		/// entries.
		/// </summary>
		string[] rewards=new string[]{"1_2_3,1_3_3","9_3,10_3","4_1","3_100","4_8"};
		void OnEnable ()
		{
				isConverted = PlayerPrefs.GetInt ("isConverted" + curlevel.ToString (), 0) == 1;
		}

		void Update ()
		{
				isConverted = PlayerPrefs.GetInt ("isConverted" + curlevel.ToString (), 0) == 1;
				if (RedEnvolopeUI.self.curPoint >= needpoint)
				{
						if (isConverted) {
								disableMask.SetActive (true);
								GetComponent<UISprite> ().color = new Color32 (155, 155, 155, 255);
								glowObj.SetActive (false);
						} else {
								glowObj.SetActive (true);
								disableMask.SetActive (false);
						}
						// Only ever set to true here, so the button stays unlocked even if the
						// points later drop.
						isCanConvert = true;
				}
		}

		public void OnPress (bool ispress)
		{
				if (ispress) {
						isConverted = PlayerPrefs.GetInt ("isConverted" + curlevel.ToString (), 0) == 1;
						if (isCanConvert) {
								if (!isConverted) {
										string rew=WordConfig.addUserItem(rewards[(int)curlevel]);
										UIManager.self.showAlertTip(rew,3.3f);
										// The flag is written after granting, and the next Update
										// then greys the button.
										PlayerPrefs.SetInt ("isConverted" + curlevel.ToString (), 1);
								}
						} else {
							if(!showObj.activeInHierarchy){
								showObj.SetActive(true);                    
							}
					}
				} else {
					// Releasing hides the hint that a locked press showed.
					if(showObj.activeInHierarchy){
							showObj.SetActive (false);
					}					
				}
		}
}
