/*
 * Precomputes a row-major grid of rowNum × colNum Bounds, with centers placed in a 1.2-wide by
 * 0.53-tall area centered on the origin. Row 0 is at the top. The sizes stay as unscaled fractions
 * (1/colNum, 1/rowNum).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Client.UI.Layout
{
	public class ContentLayout : ILayout
	{
		private Bounds[] _bounds;

		public ContentLayout (int rowNum, int colNum)
		{
			float itemWidthRatio =  1f / colNum; //每项所占比例
			float itemHeightRatio =  1f / rowNum;
			_bounds = new Bounds[rowNum * colNum];
			int index = 0;
			for (int i = 0; i < rowNum; i++) {
				for (int j = 0; j < colNum; j++) {
					// Example with 4 columns: j = 0 gives (0 + 0.125 − 0.5) × 1.2 = −0.45, and j =
					// 3 gives 0.45.
					float centerX = (j * itemWidthRatio + itemWidthRatio / 2 - 0.5f) * 1.2f;
					// The negative factor places later rows lower; with 2 rows, row 0 is at
					// 0.1325.
					float centerY = (i * itemHeightRatio + itemHeightRatio / 2 - 0.5f) * -0.53f;

					_bounds [index] = new Bounds (
						new Vector3 (centerX, centerY),
						new Vector3 (itemWidthRatio, itemHeightRatio)
					);
					index++;
				}
			}
		}

		public IEnumerator<Bounds> GetBoundsEnumerator ()
		{
			for (int index = 0; index < _bounds.Length; index++) {
				yield return _bounds [index];
			}
		}
	}
}
