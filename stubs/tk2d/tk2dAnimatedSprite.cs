// Stand-in for 2D Toolkit (Unikron Software) 1.x sprite animation: named clips advance with Time.deltaTime, a Once clip calls animationCompleteDelegate.
using UnityEngine;

[System.Serializable]
public class tk2dSpriteAnimationFrame
{
}

[System.Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }
	public string name;
	public tk2dSpriteAnimationFrame[] frames;
	public float fps = 30;
	public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public int GetClipIdByName(string name)
	{
		for (int i = 0; i < clips.Length; i++)
			if (clips[i] != null && clips[i].name == name)
				return i;
		return -1;
	}
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public tk2dSpriteAnimation anim;
	public int clipId;
	public AnimationCompleteDelegate animationCompleteDelegate;
	[System.NonSerialized] tk2dSpriteAnimationClip clip;
	[System.NonSerialized] float clipTime;
	[System.NonSerialized] bool playing;

	public bool IsPlaying(string name)
	{
		return playing && clip.name == name;
	}

	public void Play()
	{
		Play(clipId, 0f);
	}

	public void Play(string name)
	{
		Play(name, 0f);
	}

	public void Play(string name, float clipStartTime)
	{
		Play(anim != null ? anim.GetClipIdByName(name) : -1, clipStartTime);
	}

	public void PlayFromFrame(int frame)
	{
		Play(clipId, clip != null ? (frame + 0.001f) / clip.fps : 0f);
	}

	void Play(int id, float clipStartTime)
	{
		clipId = id;
		clip = anim != null && id >= 0 && id < anim.clips.Length ? anim.clips[id] : null;
		playing = false;
		if (clip == null || clip.frames == null || clip.frames.Length == 0)
			return;
		int n = clip.frames.Length;
		clipTime = clipStartTime * clip.fps;
		bool still = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single || clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.RandomFrame;
		bool over = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && clipTime >= n;
		playing = !still && !over;
	}

	void Update()
	{
		if (!playing)
			return;
		// Only clipTime advances: no sprite frame is ever shown, and looping clips never wrap,
		// unlike 2D Toolkit, which switches the sprite's frame as the clip plays.
		clipTime += Time.deltaTime * clip.fps;
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && clipTime >= clip.frames.Length)
		{
			playing = false;
			if (animationCompleteDelegate != null)
				animationCompleteDelegate(this, clipId);
		}
	}
}
