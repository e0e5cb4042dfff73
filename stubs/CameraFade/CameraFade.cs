// Stand-in for CameraFade (Unify community script): a screen overlay colour whose alpha moves to its target over time (after an optional delay); the fade object then removes itself. Nothing is drawn.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	static CameraFade instance;
	public Color overlay;
	float target, speed, start;

	public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration)
	{
		StartAlphaFade(newScreenOverlayColor, isFadeIn, fadeDuration, 0f);
	}

	public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay)
	{
		if (instance == null)
			instance = new GameObject("CameraFade").AddComponent<CameraFade>();
		Color c = newScreenOverlayColor;
		instance.overlay = new Color(c.r, c.g, c.b, isFadeIn ? c.a : 0f);
		instance.target = isFadeIn ? 0f : c.a;
		instance.speed = c.a / fadeDuration;
		instance.start = Time.time + fadeDelay;
	}

	void Update()
	{
		if (Time.time <= start)
			return;
		if (Mathf.Abs(target - overlay.a) > speed * Time.deltaTime)
			overlay.a += Mathf.Sign(target - overlay.a) * speed * Time.deltaTime;
		else
		{
			overlay.a = target;
			instance = null;
			Destroy(gameObject);
		}
	}
}
