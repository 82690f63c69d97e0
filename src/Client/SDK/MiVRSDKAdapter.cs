/*
 * Implements SDKAdapterInterface for a rig built around an object named MiCamera. Its MiCamera
 * component holds the left and right eye cameras and a LockRotation flag. Head rotation and
 * position are the world values of the MiCamera transform. Recentering calls the native
 * libVRPlugin library through setHeadingdegree. When the object or component is missing, calls
 * return identity, zero, false or null, or do nothing.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Client.SDK
{
    public class MiVRSDKAdapter : SDKAdapterInterface
    {
        public virtual void ShowReticle(bool isShow)
        {
            // The reticle is found as a child path under MiCamera, and it is hidden by disabling
            // the first MeshRenderer in its children.
            GameObject reticle = GameObject.Find("MiCamera/Reticle");
            if (null != reticle)
            {
                MeshRenderer mesh = reticle.GetComponentInChildren<MeshRenderer>();
                if (null != mesh)
                {
                    mesh.enabled = isShow;
                }
            }
        }

        /// <summary>
        /// Finds MiCamera by plain name at any depth, whereas ResetCameraRotation below uses the
        /// rooted path /MiCamera.
        /// </summary>
        public virtual void ResetCameraRotaion()
        {
            GameObject obj = GameObject.Find("MiCamera");
            if (null != obj)
            {
                obj.transform.rotation = Quaternion.identity;
            }
        }

        public virtual Quaternion GetHeadQuaternion()
        {
            GameObject mainCamera = GameObject.Find("MiCamera");
            if (null != mainCamera)
            {
                return mainCamera.transform.rotation;
            }
            else
            {
                return Quaternion.identity;
            }
        }

        public virtual Vector3 GetHeadPosition()
        {
            GameObject mainCamera = GameObject.Find("MiCamera");
            if (null != mainCamera)
            {
                return mainCamera.transform.position;
            }
            else
            {
                return Vector3.zero;
            }
        }

        public virtual float GetFieldOfView()
        {
            GameObject mainCamera = GameObject.Find("MiCamera");
            if (null != mainCamera)
            {
                MiCamera camera = mainCamera.GetComponent<MiCamera>();
                if (null != camera)
                {
                    // Only the left eye camera's field of view is reported.
                    return camera.LeftEyeCamera.fieldOfView;
                }
            }
            return 0;
        }

        public virtual void Recenter()
        {
            // Recenter passes a heading of 0 to the native call; the long is widened to the double
            // parameter implicitly.
            long param = 0;
            setHeadingdegree(param);
        }

        public virtual void LockCamera()
        {
            GameObject mainCamera = GameObject.Find("MiCamera");
            if (null != mainCamera)
            {
                MiCamera camera = mainCamera.GetComponent<MiCamera>();
                if (null != camera)
                {
                    // The lock state lives on the MiCamera component, so IsCameraLocked reads back
                    // what is set here, and it returns false when MiCamera is missing.
                    camera.LockRotation = true;
                }
            }
        }

        public virtual void UnLockCamera()
        {
            GameObject mainCamera = GameObject.Find("MiCamera");
            if (null != mainCamera)
            {
                MiCamera camera = mainCamera.GetComponent<MiCamera>();
                if (null != camera)
                {
                    camera.LockRotation = false;
                }
            }
        }

        public virtual bool IsCameraLocked()
        {
            GameObject mainCamera = GameObject.Find("MiCamera");
            if (null != mainCamera)
            {
                MiCamera camera = mainCamera.GetComponent<MiCamera>();
                if (null != camera)
                {
                    return camera.LockRotation;
                }
            }
            return false;
        }

        public virtual void ResetCameraRotation()
        {
            // The leading slash makes Find match only a root-level object named MiCamera.
            GameObject obj = GameObject.Find("/MiCamera");
            if (null != obj)
            {
                obj.transform.rotation = Quaternion.identity;
            }
        }

        public virtual Camera GetLeftCamera()
        {
            GameObject obj = GameObject.Find("/MiCamera");
            if(null != obj)
            {
                MiCamera miCam = obj.GetComponent<MiCamera>();
                if(null != miCam)
                {
                    return miCam.LeftEyeCamera;
                }
            }
            return null;
        }

        public virtual Camera GetRightCamera()
        {
            GameObject obj = GameObject.Find("/MiCamera");
            if (null != obj)
            {
                MiCamera miCam = obj.GetComponent<MiCamera>();
                if (null != miCam)
                {
                    return miCam.RightEyeCamera;
                }
            }
            return null;
        }

        /// <summary>
        /// Binds to the native libVRPlugin library; the entry point takes the heading as a double
        /// in degrees.
        /// </summary>
        [DllImport("libVRPlugin")]
        private static extern void setHeadingdegree(double degree);
    }
}
