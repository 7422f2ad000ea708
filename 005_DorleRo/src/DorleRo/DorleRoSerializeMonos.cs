using UnityEngine;

namespace DorleRo
{
	/// <summary>
	/// Holds, on a module prefab, the field values of a script (scriptName) that the game build
	/// does not contain. DorleRoControler.DeSerializeObj adds that script once its code is loaded
	/// and reads the values in field order, moving each index on.
	/// </summary>
	public class DorleRoSerializeMonos : MonoBehaviour
	{
		public string scriptName;
		public int[] intParams;
		public int intIndex;
		public float[] floatParams;
		public int floatIndex;
		public string[] strParams;
		public int strIndex;
		public Transform[] trans;
		public int transIndex;
		public GameObject[] objs;
		public int objsIndex;
		public string[] types;
		public int typesIndex;

		/// <summary>
		/// After the fields are read, the objects and strings left over pair a button with the
		/// method of the script that its click calls.
		/// </summary>
		public void DeSerializeButtons()
		{
			MonoBehaviour script = null;
			foreach (MonoBehaviour mono in GetComponents<MonoBehaviour>())
			{
				if (mono.GetType().Name == scriptName)
				{
					script = mono;
				}
			}
			if (script == null || objs == null || strParams == null)
			{
				return;
			}
			while (objsIndex < objs.Length && strIndex < strParams.Length)
			{
				GameObject buttonObject = objs[objsIndex++];
				string methodName = strParams[strIndex++];
				UIButton button = buttonObject == null ? null : buttonObject.GetComponent<UIButton>();
				if (button != null)
				{
					button.onClick.Add(new EventDelegate(script, methodName));
				}
			}
		}
	}
}
