/*
 * Yields one Bounds per content item of a page. Each item's bound is given in grid cells, and the
 * page's columns and rows convert it into the same 1.2 × 0.53 space the grid layouts use. A null
 * page yields nothing. Each result is logged with its center to five decimals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Client.ByAndroid.Data;
using Client.Util;

namespace Client.UI.Layout
{
	/// <summary>
	/// 自定义显示位置
	/// </summary>
	public class DefinedLayout : ILayout
	{
		private PageItem _pageItem;

		public DefinedLayout (PageItem pageItem)
		{
			_pageItem = pageItem;
		}

		public IEnumerator<Bounds> GetBoundsEnumerator ()
		{
			LogUtil.LogWithPrefix ("DefinedLayout GetBoundsEnumerator", "Obdator: ");
			if (null != _pageItem) {
				int rows = _pageItem.Rows;
				int columns = _pageItem.Columns;
				LogUtil.LogWithPrefix (string.Format("rows:{0}, columns:{1}", rows, columns), "Obdator: ");
				IEnumerator<ContentItem> itemEnumerator = _pageItem.GetContentItemEnumerator ();
				while (itemEnumerator.MoveNext()) {
					ContentItem curItem = itemEnumerator.Current;
					// Center plus extents is the bound's maximum corner in grid units, not its
					// center.
					float centerX = (curItem.Bound.center.x + curItem.Bound.extents.x);
					float centerY = (curItem.Bound.center.y + curItem.Bound.extents.y);
					// Example with 4 columns and an item with center.x 0.5 and extents.x 0.5: x =
					// (1 / 4 − 0.5) × 1.2 = −0.3. On Y, a larger value moves down.
					Bounds bound = new Bounds (
						new Vector3 ((centerX / columns - 0.5f) * 1.2f, (0.5f - centerY / rows) * 0.53f),
						new Vector3 (curItem.Bound.size.x / columns, curItem.Bound.size.y / rows));
					LogUtil.LogWithPrefix (string.Format("ContentItem:{0}, Bound:{1}", curItem.Name, _BoundToString(bound)), "Obdator: ");
					yield return bound;
				}
			}
		}

		private string _BoundToString(Bounds bounds){
			return string.Format (string.Format ("x:{0}, y:{1}", bounds.center.x.ToString ("F5"), bounds.center.y.ToString ("F5")));
		}
	}
}
