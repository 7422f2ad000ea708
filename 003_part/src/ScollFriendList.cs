/*
 * Turns a single-finger swipe into page changes over friendList, tracking curPage and the page's
 * first index as curPage times PageCount.
 */
using UnityEngine;

public class ScollFriendList : MonoBehaviour {
	public static int PageCount = 10;//一页上所要显示的数量
	public static int curPage = 0;
	
	private Vector2 mouse = Vector2.zero;//记录鼠标按下滑动的初始位置
	private Vector2 mouseUp = Vector2.up;//鼠标滑动中与向上方向量的夹角
	private float angleValue = 0.7f;//在该角度内才可滑动
	private float length = 20;//鼠标横向滑动的距离  +方向为下滑   -方向为上滑
	//参与排名的玩家信息Obj
	public GameObject[] friendList;

	private bool active = true;

	public int startIndex = 0;//一页中第一条记录排名的下标
	
	void Start()
	{
	}
	
	void Update()
	{
		int touchCount = Input.touchCount;
		// Lifting all fingers re-arms the gesture, so each touch turns at most one page.
		if(touchCount == 0){
			mouse = Vector2.zero;
			active = true;
		}else if(touchCount == 1 && active){
			Touch touch = Input.GetTouch(0);
			if(mouse !=Vector2.zero)
			{
				Vector2 mouseNow = touch.position;	
				// A dot of at least 0.7 (within about 45 degrees of up) with 20 or more pixels of
				// travel goes to the previous page, and -0.7 or less moving down goes to the next.
				// Mostly horizontal drags go to the previous page when leftward and the next page
				// when rightward.
				float angle = Vector2.Dot(mouseUp, (mouseNow - mouse).normalized );
				if(angle >= angleValue)
				{
					if(mouseNow.y - mouse.y >= length)
					{
						ShowPrePage();
						active = false;
					}
					else {}
				}
				else if(angle <= -angleValue)
				{
					if(mouse.y -mouseNow.y >= length)
					{
						ShowNextPage();
						active = false;
					}
					else {}
				}
				else if(angle > -angleValue && angle <angleValue)
				{	
					if(mouse.x - mouseNow.x >= length)
					{
						ShowPrePage();
						active = false;
                        return;
					}
					else if(mouseNow.x - mouse.x >= length)
					{
						ShowNextPage();
						active = false;
					}
					else{
					}
				}
				else {}
			}
			else{
				mouse = touch.position;
			}
		}
	}
	void ShowPage(int page)
	{
		startIndex = page * PageCount;	
	}
	void ShowNextPage()
	{
		// With 25 entries and PageCount 10 the limit is 2, giving pages 0 to 2 and start indices
		// 0, 10 and 20.
		if(curPage < (friendList.Length / PageCount))
		{
			curPage++;	
			ShowPage(curPage);	
		}
		Debug.Log ("ShowNextPage");
	}
	void ShowPrePage()
	{
		if(curPage > 0)
		{
			curPage--;	
			ShowPage(curPage);
		}
		Debug.Log("ShowPrePage");
	}
	
}
