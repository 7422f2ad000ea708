/*
 * Empty MonoBehaviour with an explicit parameterless constructor and no behaviour.
 */
using UnityEngine;
using GameUtil;

public class hongbao_ui :MonoBehaviour
{
		public hongbao_ui ()
		{
				
		}
		
	
}
