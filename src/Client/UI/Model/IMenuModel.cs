using System.Collections.Generic;
using UnityEngine;
using Client.ByAndroid.Data;

namespace Client.UI.Model
{
    /// <summary>
    /// 菜单接口
    /// </summary>
    public interface IMenuModel
    {
        /// <summary>
        /// 菜单选项消息枚举器
        /// </summary>
        /// <returns>菜单选项枚举器</returns>
        IEnumerator<ContentItem> GetMenuItemEnumerator();
        /// <summary>
        /// 统一菜单选项的边界枚举器
        /// </summary>
        /// <returns>菜单选项边界枚举器</returns>
        IEnumerator<Bounds> GetMenuItemBoundsEnumerator();
    }
}
