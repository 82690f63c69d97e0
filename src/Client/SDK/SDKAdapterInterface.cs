using UnityEngine;

namespace Client.SDK
{
    /// <summary>
    /// SDK适配器接口
    /// </summary>
    public interface SDKAdapterInterface
    {
        /// <summary>
        ///     显示注视指针.
        /// </summary>
        /// <param name="isShow">是否显示注视指针.</param>
        void ShowReticle(bool isShow);

        /// <summary>
        ///     获取设备旋转事件.
        /// </summary>
        /// <returns>移动设备的四元数旋转.</returns>
        Quaternion GetHeadQuaternion();

        /// <summary>
        ///     获取设备位置事件.
        /// </summary>
        /// <returns> 移动设备的位置.</returns>
        Vector3 GetHeadPosition();

        /// <summary>
        /// 获取视场区.
        /// </summary>
        float GetFieldOfView();

        /// <summary>
        /// 恢复摄像机原来的位置.
        /// </summary>
        void Recenter();

        /// <summary>
        /// 锁定头部（注视点）
        /// </summary>
        void LockCamera();

        /// <summary>
        /// 解锁头部（注视点）
        /// </summary>
        void UnLockCamera();

        /// <summary>
        /// 头部（注视点）是否被锁定.
        /// </summary>
        bool IsCameraLocked();

        /// <summary>
        /// 重置眼部位置.
        /// </summary>
        void ResetCameraRotation();

        /// <summary>
        /// 获得左眼摄像机.
        /// </summary>
        Camera GetLeftCamera();

        /// <summary>
        /// 获得右眼摄像机.
        /// </summary>
        Camera GetRightCamera();
    }
}
