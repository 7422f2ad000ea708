// Stand-in for UnityEngine's Behaviour (Unity engine, not available here): a component that can be
// switched on and off; switching calls OnEnable/OnDisable on an active object.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get => enabledFlag;
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				EngineHost.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled => enabledFlag && gameObject != null && gameObject.activeInHierarchy;
	}
}
