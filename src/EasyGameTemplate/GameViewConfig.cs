/*
 * Asset listing the views that GameViewManager opens, searched by Table or View.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EasyGameTemplate
{
	public class GameViewConfig : ScriptableObject
	{
		public string ConfigName;
		public List<GameViewInfo> ViewList;
	}
}
