using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Client.UI.Layout
{
	/// <summary>
	/// Fixed 2-row by 4-column grid of eight Bounds, using the same center math as ContentLayout.
	/// </summary>
	public class VideoLayout : ILayout
	{
		private Bounds[] _bounds;

		public VideoLayout ()
		{
			int rowNum = 2;
			int colNum = 4;

			float itemWidthRatio =  1f / colNum; //每项所占比例
			float itemHeightRatio =  1f / rowNum;
			_bounds = new Bounds[rowNum * colNum];
			int index = 0;
			for (int i = 0; i < rowNum; i++) {
				for (int j = 0; j < colNum; j++) {
					float centerX = (j * itemWidthRatio + itemWidthRatio / 2 - 0.5f) * 1.2f;
					// Row 0: (0.25 − 0.5) × −0.53 = 0.1325; row 1: −0.1325.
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
