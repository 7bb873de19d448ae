/*
 * Points the Cinemachine virtual camera at the current player unit each frame and offers Shake,
 * which turns on Perlin noise for a time and then zeroes it.
 */
using System.Collections;
using Cinemachine;
using UnityEngine;

public class CameraManager : Singleton<CameraManager>
{
	public Camera rawCam;
	public CinemachineVirtualCamera vCam;

	private void Update ()
	{
		if (Singleton<PlayerManager>.I.unit != null)
		{
			var t = Singleton<PlayerManager>.I.unit.transform;
			vCam.Follow = t;
			vCam.LookAt = t;
		}	
	}

	private void Noise ( float amplitudeGain, float frequencyGain)
	{
		var noise = vCam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
		if (!noise)
			noise = vCam.AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
		noise.m_AmplitudeGain = amplitudeGain;
		noise.m_FrequencyGain = frequencyGain;
	}

	/// <summary>
	/// Amplitude is fixed at 1 and intensity sets frequency; the wait uses scaled time, and an
	/// earlier shake's reset cuts short a later overlapping one.
	/// </summary>
	private IEnumerator Shake0 (float duration, float intensity)
	{
		Noise(1, intensity);
		yield return new WaitForSeconds(duration);
		Noise(0,0);
	}
	public void Shake (float duration, float intensity)
	{
		StartCoroutine(Shake0(duration, intensity));
	}
}
