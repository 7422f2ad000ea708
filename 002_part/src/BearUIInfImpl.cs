/*
 * Implements BearUIInf as a thin adapter with no state of its own: most methods read a field from,
 * or forward a call to, a scene-wide singleton such as PlayerControl.self, MapManager.self,
 * AssetManager.self, CameraFollow.self, FairyControl.self or BossManager.self. Those singletons
 * must already exist when a method is called. StartGame1 and OnMenu are the only methods that
 * chain several calls, and they run them in a fixed order.
 */
using UnityEngine;

public class BearUIInfImpl : BearUIInf
{
		public int GetGameRedEnvelope ()
		{
				return  PlayerControl.self.RedEnvelope;
		}

		public float GetGameScore ()
		{
				return PlayerControl.self.Score;
		}
	
		public float GetGameDistance ()
		{
				return PlayerControl.self.Distance;
		}
	
		public void SetLife ()
		{
				// Lowers life by exactly one with no lower bound here, so a life of 0 becomes -1.
				PlayerControl.self.life -= 1;
		}

		public int GetLife ()
		{
				return PlayerControl.self.life;
		}

		public float GetSpeed ()
		{
				return PlayerControl.self.speed;
		}
	
		public float GetSpeedMulti ()
		{
				return PlayerControl.self.speedMulti ();
		}
	
		public int GetPlayCoin ()
		{
				return PlayerControl.self.PlayCoin;
		}
	
		public float GetDisCheck ()
		{
				return PlayerControl.self.disCheck;
		}

		public void AddDisCheck ()
		{
				// Adds one to the player's disCheck on each call; GetDisCheck returns that same
				// field as a float.
				PlayerControl.self.disCheck ++;
		}
		
		public void StartVideo ()
		{
				// Searches by the name "startScene" on every call, so an active object with that
				// name and a StartScene component must be present.
				GameObject.Find ("startScene").GetComponent<StartScene> ().StartVideo ();
		}
	
		public void PlayerControlAddCoin (int value)
		{
				PlayerControl.self.AddCoin (value);
		}
		
		public bool IsShowRoadName ()
		{
				return AssetManager.self.isShowRoadName;
		}
		
		public bool IsAwardMap ()
		{
				return MapManager.self.isAwardMap;
		}

		public GameObject GetCurMap ()
		{
				return MapManager.self.curMap;
		}
	
		public void StartMagnet ()
		{
				PlayerControl.self.StartMagnet ();
		}
	
		public void StartFly (float speed, float gravity, float time, int type = 1)
		{
				PlayerControl.self.StartFly (speed, gravity, time, type);
		}
		
		public void StopMagnet ()
		{
				PlayerControl.self.StopMagnet ();
		}

		public void SurrectionPlayer ()
		{
				PlayerControl.self.SurrectionPlayer ();
		}
		
		public int GetTotalMapCount ()
		{
				return MapManager.self.totalMapCount;
		}
	
		public int GetReachItem (int id)
		{
				return PlayerControl.self.GetReachItem (id);
		}

		public void ChangeLayer (Transform tr, string str)
		{
				FairyControl.self.ChangeLayer (tr, str);
		}

		public bool IsShowStartScene ()
		{
				return AssetManager.self.isShowStartScene;
		}

		/// <summary>
		/// Resets the map and then the camera, plays the door sound, and starts the player last;
		/// StartGame alone skips the map and camera reset.
		/// </summary>
		public void StartGame1 ()
		{
				MapManager.self.Init ();
				CameraFollow.self.Init ();
				MusicManager.self.PlayOpenDoor ();
				PlayerControl.self.StartGame ();
		}
		
		public void StartGame ()
		{
				PlayerControl.self.StartGame ();
		}
	
		/// <summary>
		/// Destroys map content before player content, then re-initializes the camera with the same
		/// call that StartGame1 makes.
		/// </summary>
		public void OnMenu ()
		{
				MapManager.self.DestroyAll ();
				PlayerControl.self.DestroyAll ();
				CameraFollow.self.Init ();
		}
	
		public void EndBoss ()
		{
				BossManager.self.EndBoss ();
		}
	
		public void MapManagerInit ()
		{
				MapManager.self.Init ();
		}
		
		public int getPassedMapCount ()
		{
				return MapManager.self.getPassedMapCount ();
		}
}
