/*
 * Implements SDKAdapterInterface over the Cardboard rig by finding objects under
 * CardboardMain/Head by path on each call and reading or changing their components. Locking the
 * camera turns off the CardboardHead trackRotation flag, and IsCameraLocked reads its inverse. A
 * missing object or component falls back to a neutral value: identity rotation, zero vector, zero
 * field of view, false or null. The methods are virtual, so a subclass can replace any of them.
 */
using CardBoardSDK;
using UnityEngine;

namespace Client.SDK
{
    public class CardboardSDKAdapter : SDKAdapterInterface
    {
        public virtual void ShowReticle(bool isShow)
        {
            // A name containing slashes makes GameObject.Find walk that hierarchy path; the
            // reticle is hidden by disabling the first MeshRenderer among its children rather than
            // by deactivating the object.
            GameObject reticle = GameObject.Find("CardboardMain/Head/Main Camera/CardboardReticle");
            if (null != reticle)
            {
                MeshRenderer mesh = reticle.GetComponentInChildren<MeshRenderer>();
                if (null != mesh)
                {
                    mesh.enabled = isShow;
                }
            }
        }

        public virtual Quaternion GetHeadQuaternion()
        {
            GameObject head = GameObject.Find("CardboardMain/Head");
            if (null != head)
            {
                // localRotation is relative to CardboardMain, so this is the head's orientation
                // within the rig, not in world space.
                return head.transform.localRotation;
            }
            else
            {
                return Quaternion.identity;
            }
        }

        public virtual Vector3 GetHeadPosition()
        {
            // Position comes from the Cardboard.SDK object, not from the Head transform that
            // supplies the rotation.
            if (null != Cardboard.SDK)
            {
                return Cardboard.SDK.gameObject.transform.position;
            }
            else
            {
                return Vector3.zero;
            }
        }

        public virtual float GetFieldOfView()
        {
            // The left eye camera alone supplies the field of view; zero means that camera or its
            // Camera component was not found.
            GameObject leftCameraObj = GameObject.Find("CardboardMain/Head/Main Camera/Main Camera Left");
            if (null != leftCameraObj)
            {
                Camera camera = leftCameraObj.GetComponent<Camera>();
                if (null != camera)
                {
                    return camera.fieldOfView;
                }
            }
            return 0;
        }

        public virtual void ResetCameraRotation()
        {
            GameObject obj = GameObject.Find("CardboardMain/Head");
            if (null != obj)
            {
                // Sets the world rotation to identity, which differs from a local identity
                // whenever CardboardMain itself is rotated.
                obj.transform.rotation = Quaternion.identity;
            }
        }

        public virtual bool IsCameraLocked()
        {
            GameObject obj = GameObject.Find("CardboardMain/Head");
            if (null != obj)
            {
                CardboardHead head = obj.GetComponent<CardboardHead>();
                if (head != null)
                {
                    // Locked means rotation tracking is off; LockCamera and UnLockCamera set the
                    // same flag that this reads.
                    return !head.trackRotation;
                }
            }
            return false;
        }

        public virtual void Recenter()
        {
            if(null != Cardboard.SDK)
            {
                Cardboard.SDK.Recenter();
            }
        }

        public virtual void LockCamera()
        {
            GameObject obj = GameObject.Find("CardboardMain/Head");
            if (null != obj)
            {
                CardboardHead head = obj.GetComponent<CardboardHead>();
                if(head != null)
                {
                    head.trackRotation = false;
                }
            }
        }

        public virtual void UnLockCamera()
        {
            GameObject obj = GameObject.Find("CardboardMain/Head");
            if (null != obj)
            {
                CardboardHead head = obj.GetComponent<CardboardHead>();
                if (head != null)
                {
                    head.trackRotation = true;
                }
            }
        }

        public virtual Camera GetLeftCamera()
        {
            GameObject obj = GameObject.Find("CardboardMain/Head/Main Camera/Main Camera Left");
            if (null != obj)
            {
                return obj.GetComponent<Camera>();
            }
            return null;
        }

        public virtual Camera GetRightCamera()
        {
            GameObject obj = GameObject.Find("CardboardMain/Head/Main Camera/Main Camera Right");
            if (null != obj)
            {
                return obj.GetComponent<Camera>();
            }
            return null;
        }
    }

}
