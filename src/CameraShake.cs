/*
 * Jitters the camera transform each LateUpdate by a random offset scaled by WarningIndicator's
 * warning level, and sets the rumble volume to that same level.
 */
using System;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public float maxShakeAmount = 0.7f;

    public Transform camTransform;

    Vector3 originalPos;

    public AudioSource rumbleAudio;

    float shakeMultiplier;

    void Start()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent<Transform>();
        }
    }

    void OnEnable()
    {

        // Volume starts at zero so nothing is heard before the first LateUpdate sets it.
        rumbleAudio.volume = 0.0f;

    }

    void OnDisable()
    {

        rumbleAudio.Stop();
    }

    void Update()
    {
    }

    void LateUpdate()
    {
        originalPos = camTransform.localPosition;
        shakeMultiplier = WarningIndicator.Instance.GetWarningLevel();


        rumbleAudio.volume = shakeMultiplier;
        // With maxShakeAmount 0.7 and a warning level of 0.5, the offset lies within a sphere of
        // radius 0.35.
        camTransform.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * (maxShakeAmount * shakeMultiplier);
    }
}
