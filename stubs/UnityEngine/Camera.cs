// Stand-in for UnityEngine's Camera (Unity engine, not available here): a view into the scene over the
// whole 1280x720 screen. Nothing is drawn; the projection maths (world <-> screen/viewport) is real.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The camera of the first active object tagged "MainCamera" (enabled or not).
		public static Camera main
		{
			get
			{
				var go = GameObject.FindWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		public static Camera mainCamera => main;

		internal float fieldOfView = 60f;
		internal float nearClipPlane = 0.3f;
		internal bool orthographic;
		internal float orthographicSize = 5f;

		public float farClipPlane { get; set; } = 1000f;

		float aspect => Screen.width / (float)Screen.height;

		// Half the view's height at the given depth in front of the camera.
		float HalfHeight(float depth) =>
			orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformDirection(position - transform.position);
			float half = HalfHeight(local.z);
			return new Vector3(0.5f + 0.5f * local.x / (half * aspect), 0.5f + 0.5f * local.y / half, local.z);
		}

		Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float half = HalfHeight(position.z);
			var local = new Vector3((position.x - 0.5f) * 2f * half * aspect, (position.y - 0.5f) * 2f * half, position.z);
			return transform.position + transform.TransformDirection(local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		// From the near plane through the screen point, into the scene.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float vx = position.x / Screen.width, vy = position.y / Screen.height;
			Vector3 near = ViewportToWorldPoint(new Vector3(vx, vy, nearClipPlane));
			Vector3 further = ViewportToWorldPoint(new Vector3(vx, vy, nearClipPlane + 1f));
			return new Ray(near, further - near);
		}
	}
}
