using System;
using UnityEngine;

namespace DorleRo
{
	/// <summary>
	/// Put as a child under a game page, it follows the page's life and reports each step by
	/// name ("Awake", "OnEnable", "Start", "OnDisable", "OnDestroy") to mLife.
	/// </summary>
	public class DorleRoPageLifeCircleMono : MonoBehaviour
	{
		public event Action<string> mLife;

		void Awake()
		{
			Report("Awake");
		}

		void OnEnable()
		{
			Report("OnEnable");
		}

		void Start()
		{
			Report("Start");
		}

		void OnDisable()
		{
			Report("OnDisable");
		}

		void OnDestroy()
		{
			Report("OnDestroy");
		}

		private void Report(string life)
		{
			if (mLife != null)
			{
				mLife(life);
			}
		}
	}
}
