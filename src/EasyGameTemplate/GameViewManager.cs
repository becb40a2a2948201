/*
 * Opens UI views listed in a GameViewConfig, keeping one instance per table name under the parent
 * given to Init, which must be called first. The first open instantiates the prefab, names it
 * after the table and runs View_Init once. Every open then activates the view, moves it to last
 * sibling so it draws above its siblings, and runs View_Enable.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EasyGameTemplate
{
	public class GameViewManager : MonoBehaviour
	{
		private GameViewConfig mConfig;
		private Transform mParent;
		private Dictionary<string, GameViewAbstract> mViews = new Dictionary<string, GameViewAbstract>();

		public void Init(GameViewConfig config, Transform parent)
		{
			mConfig = config;
			mParent = parent;
		}

		public GameViewAbstract OpenView(string table)
		{
			GameViewAbstract view;
			// Unity's == treats a destroyed view as null, so a destroyed view is built again.
			if (!mViews.TryGetValue(table, out view) || view == null)
			{
				GameViewInfo info = mConfig.ViewList.Find(v => v.Table == table);
				if (info.View == null)
				{
					Debug.LogError("GameViewManager: no view " + table);
					return null;
				}
				view = Instantiate(info.View, mParent);
				view.name = table;
				mViews[table] = view;
				view.View_Init();
			}
			view.gameObject.SetActive(true);
			view.transform.SetAsLastSibling();
			view.View_Enable();
			return view;
		}

		public T OpenView<T>(string table) where T : GameViewAbstract
		{
			return OpenView(table) as T;
		}

		public T OpenView<T>() where T : GameViewAbstract
		{
			GameViewInfo info = mConfig.ViewList.Find(v => v.View is T);
			return info.Table == null ? null : OpenView<T>(info.Table);
		}

		public GameViewAbstract OpenViewAndCloseOther(string table)
		{
			// A copy of the values is iterated, so View_Destory calls that change mViews cannot
			// break the loop.
			foreach (GameViewAbstract view in new List<GameViewAbstract>(mViews.Values))
			{
				if (view != null && view.name != table && view.gameObject.activeSelf)
				{
					view.View_Destory();
				}
			}
			return OpenView(table);
		}

		public T GetView<T>(string table) where T : GameViewAbstract
		{
			GameViewAbstract view;
			mViews.TryGetValue(table, out view);
			return view as T;
		}
	}
}
