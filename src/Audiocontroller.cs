/*
 * Coroutines that ramp an AudioSource's volume or an Image's alpha a little each frame, yielding
 * null so each step waits for the next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class AudioController
{
	public static IEnumerator FadeOut(AudioSource audioSource, float FadeTime)
    {
		float startVolume = audioSource.volume;
		while(audioSource.volume > 0)
        {
			// The step scales with the starting volume, so silence comes after about FadeTime
			// seconds: a start of 0.8 with FadeTime 2 loses 0.4 per second.
			audioSource.volume -= startVolume * Time.deltaTime / FadeTime;
			yield return null;
        }
		audioSource.Stop();
    }
	public static IEnumerator FadeIn(AudioSource audioSource, float FadeTime, float maxvol)
	{
		audioSource.Play();
		audioSource.volume = 0f;
		while (audioSource.volume < maxvol)
		{
			// Volume rises by 1/FadeTime per second whatever maxvol is, so maxvol 0.5 with
			// FadeTime 2 takes one second.
			audioSource.volume += Time.deltaTime / FadeTime;
			yield return null;
		}
	}
	public static IEnumerator FadeInPlay(AudioSource audioSource, float FadeTime, float maxvol)
	{
		audioSource.Play();
		audioSource.volume = 0f;
		while (audioSource.volume < maxvol)
		{
			audioSource.volume += Time.deltaTime / FadeTime;
			yield return null;
		}
	}
	public static IEnumerator FadeImage(Image image, float FadeTime)
    {
		Debug.Log("fade");
		float starta = 0.05f;
		Debug.Log(starta);
		while (image.color.a < 1f)
        {
			Debug.Log("sup");
			float a = (starta * Time.deltaTime / FadeTime);
			Debug.Log(a);
			image.color = new Color(image.color.r,image.color.g, image.color.b, image.color.a + a);
			Debug.Log(image.color.a);
			yield return null;
        }
    }
}
