using System.Collections.Generic;
using UnityEngine;

namespace Client.UI.Layout
{
    /// <summary>
    /// 布局接口
    /// </summary>
    public interface ILayout
    {
        /// <summary>
        /// 获得控件的边界枚举器
        /// </summary>
        IEnumerator<Bounds> GetBoundsEnumerator();
    }
}
