/*
 * Destory runs the object's Pool_Disable hook, deactivates it, and records it in mPool at most
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EasyGameTemplate
{
	public class GamePoolManager : MonoBehaviour
	{
		private List<GamePoolAbstract> mPool = new List<GamePoolAbstract>();

		public void Destory(GamePoolAbstract obj)
		{
			obj.Pool_Disable();
			obj.gameObject.SetActive(false);
			if (!mPool.Contains(obj))
			{
				mPool.Add(obj);
			}
		}
	}
}
