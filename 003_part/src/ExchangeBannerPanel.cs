/*
 * Swipeable image banner for an exchange offer. show stores the offer, asks PlatformSDKManager for
 * its details, starts a three-second auto-advance and loads the textures over successive frames.
 * refresh, reached through SDKLinkUIManager, fills the key and description labels and is ignored
 * while the panel is hidden. next and last move the index with wraparound, and changeImg slides
 * the outgoing image off one side while the incoming one enters from the other and recolours the
 * page dots. Update turns a horizontal drag wider than a fifth of the screen into a page change
 * and restarts the timer.
 */
using UnityEngine;
using System.Collections;

public class ExchangeBannerPanel : MonoBehaviour {

	public GameObject[] imgs;
	public UISprite[] points;

	public UILabel	keyLabel;
	public TextMesh desText;

	public GameObject exchangeBtn;

	/// <summary>
	/// Indices into imgs and points, where -1 means nothing shown yet, so the first changeImg has
	/// no outgoing image to slide away.
	/// </summary>
	private int lastImg = -1;
	private int curImg = -1;
	private bool formRight = true;
	private Vector2 startPos;

	private int exchangeId = -1;
	private int exchangeCount = -1;
	private bool isPress = false;

	void Start () {
		exchangeBtn.SetActive(false);
	}

	public void show(int imgId, int count){
		exchangeId = imgId;
		exchangeCount = count;
		gameObject.SetActive(true);
		PlatformSDKManager.instance.getRechangeInfo("", imgId, count);
		// Resetting to -1 makes the following next() land on image 0.
		curImg = -1;
		next();

		// Clears any repeat left over from an earlier show, so only one three-second cycle runs.
		CancelInvoke();
		InvokeRepeating("next", 3, 3);
		StartCoroutine(loadImgs());
	}

	IEnumerator loadImgs(){
		string[] paths = new string[]{"5054","5055","5056","5057","5059"};
		for(int i = 0; i < imgs.Length; i++){
			Texture img = Resources.Load("exchangeImgs/" + paths[i]) as Texture;
			// Yields a frame between loads, so the textures arrive one per frame rather than all
			// at once.
			yield return 1;
			imgs[i].renderer.material.mainTexture = img;
		}
	}

	public void refresh(string key, string des){
		if(!gameObject.activeInHierarchy)
			return;
		Debug.Log("refreshExchange.");
		keyLabel.text = key;
		desText.text  = des;
	}

	public void onCloseClick(){
		CancelInvoke();
		gameObject.SetActive(false);
	}
	
	public void onExchangeClick(){
	}

	public void onImageClick(GameObject obj){
		// Takes the object name from character 11 onward; a name shorter than 11 characters
		// throws.
		string texId = obj.name.Substring(11);
		Debug.Log(texId);
	}

	void next(){
		if(!gameObject.activeInHierarchy)
			return;
		lastImg = curImg;
		curImg += 1;
		if(curImg >= imgs.Length){
			curImg = 0;
		}
		formRight = true;
		changeImg();
	}

	void last(){
		if(!gameObject.activeInHierarchy)
			return;
		lastImg = curImg;
		curImg -= 1;
		if(curImg < 0){
			curImg = imgs.Length - 1;
		}
		formRight = false;
		changeImg();
	}
	
	void changeImg(){
		if(curImg < 0 || curImg > imgs.Length)
			return;
		// Moving forward, the old image tweens out to the left and the new one is placed just past
		// the right edge; the half-scale offset puts it fully offscreen.
		if(formRight){
			if(lastImg != -1){
				points[lastImg].color = new Color(255,255,255,255);
				TweenPosition.Begin(imgs[lastImg],0.3f,new Vector3(-Screen.width - imgs[lastImg].transform.localScale.x * 0.5f, imgs[lastImg].transform.localPosition.y, imgs[lastImg].transform.localPosition.z));
			}
			imgs[curImg].transform.localPosition = new Vector3(Screen.width + imgs[curImg].transform.localScale.x * 0.5f, imgs[curImg].transform.localPosition.y, imgs[curImg].transform.localPosition.z);			
		}else{
			if(lastImg != -1){
				points[lastImg].color = new Color(255,255,255,255);
				TweenPosition.Begin(imgs[lastImg],0.3f,new Vector3(Screen.width+ imgs[lastImg].transform.localScale.x * 0.5f, imgs[lastImg].transform.localPosition.y, imgs[lastImg].transform.localPosition.z));
			}
			imgs[curImg].transform.localPosition = new Vector3(-Screen.width- imgs[curImg].transform.localScale.x * 0.5f, imgs[curImg].transform.localPosition.y, imgs[curImg].transform.localPosition.z);			
		}
		points[curImg].color = Color.green;
		// Every change ends with the new image tweening to the panel origin over 0.3 seconds, and
		// its dot turns green.
		TweenPosition.Begin(imgs[curImg],0.3f,Vector3.zero);
	}

	void Update()
	{
		if(Input.touchCount > 0)
		{
			if(Input.touches[0].phase == TouchPhase.Began)
			{
				startPos = Input.touches[0].position;

				isPress = true;
			}
			else if (Input.touches[0].phase == TouchPhase.Moved)
			{
				if(isPress)
				{
					// A drag more than 20% of the screen width to the right shows the previous
					// image and to the left shows the next; on a 1000-pixel-wide screen the finger
					// must travel over 200 pixels. isPress then stays false until a new touch
					// begins, so one drag turns only one page.
					if(Input.touches[0].position.x - startPos.x > Screen.width * 0.2f)
					{
						startPos = Input.touches[0].position;

						last();
						CancelInvoke();
						InvokeRepeating("next", 3, 3);
						isPress = false;
					}
					else if(Input.touches[0].position.x - startPos.x < -Screen.width * 0.2f)
					{
                        startPos = Input.touches[0].position;
						next();
						CancelInvoke();
						InvokeRepeating("next", 3, 3);
						isPress = false;
					}
				}

			}
		}
	}
}
