/*
 * Serializable record pairing two table strings with a GameViewAbstract view.
 */
using System;

namespace EasyGameTemplate{
	[Serializable]
	public struct GameViewInfo{
		public string Table;
		public string TableInfo;
		public GameViewAbstract View;
	}
}
