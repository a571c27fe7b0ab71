/*
 * Moves a virtual camera transform toward a target through a SmoothDamper3D, keeping its own copy
 * of the position. Initialize must run before Update or the positioned SetActive, because it
 * creates the smoother.
 */
using System;
using UnityEngine;

namespace Cyletix.Cameras
{
    [Serializable]
    public class VirtualCameraHelper
    {
        public Transform vCam;
        public SmoothDamper3D positionSmoother;
        protected Vector3 currentPosition;
        public Vector3 CurrentPosition => currentPosition;

        public void Initialize(float smoothTime = 0.3f)
        {
            positionSmoother = new SmoothDamper3D(smoothTime);
            currentPosition = vCam.position;
        }

        public void SetActive(bool toActive, Vector3 position)
        {
            // Activating snaps the target, the stored position and the camera to the point, so the
            // camera does not glide in from its old spot; deactivating leaves them unchanged.
            if (toActive)
            {
                SetTargetPosition(position);
                currentPosition = position;
                vCam.position = position;
            }

            SetActive(toActive);
        }

        public void SetActive(bool toActive)
        {
            vCam.gameObject.SetActive(toActive);
        }

        public void Update()
        {
            currentPosition = positionSmoother.Update(currentPosition);
            vCam.position = currentPosition;
        }

        public void SetTargetPosition(Vector3 targetPos)
        {
            positionSmoother.target = targetPos;
        }
    }
}
