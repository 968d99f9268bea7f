// Stand-in for the camera-shake package, not the package itself: own code, written from its one
// caller, Ball.
using System;
using UnityEngine;

namespace EZCameraShake
{
    // Shakes its object's localPosition by up to magnitude, fading in then out, and puts it back at
    // rest afterwards; roughness is how fast the shake turns.
    public class CameraShaker : MonoBehaviour
    {
        Vector3 restPosition;
        float magnitude, roughness, fadeInTime, fadeOutTime, startTime;
        bool shaking;

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            if (!shaking) restPosition = transform.localPosition;
            shaking = true;
            this.magnitude = magnitude;
            this.roughness = roughness;
            this.fadeInTime = fadeInTime;
            this.fadeOutTime = fadeOutTime;
            startTime = Time.time;
        }

        void Update()
        {
            if (!shaking) return;
            float t = Time.time - startTime;
            if (t >= fadeInTime + fadeOutTime)
            {
                transform.localPosition = restPosition;
                shaking = false;
                return;
            }
            float fade = t < fadeInTime ? t / fadeInTime : 1 - (t - fadeInTime) / fadeOutTime;
            double angle = t * roughness * 2 * Math.PI * 7;
            transform.localPosition = restPosition + new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0) * (magnitude * fade);
        }
    }
}
