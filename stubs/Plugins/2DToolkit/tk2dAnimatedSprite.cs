// Stand-in for 2D Toolkit's tk2dAnimatedSprite and its clip data (tk2dSpriteAnimation, tk2dSpriteAnimationClip):
// Play(name) starts a clip, frames advance with Time.deltaTime, a one-shot clip's end calls animationCompleteDelegate.
using UnityEngine;

[System.Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }
	public string name;
	public float fps = 30f;
	public int frameCount = 1;
	public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips;
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public AnimationCompleteDelegate animationCompleteDelegate;

	public tk2dSpriteAnimation anim;
	public int clipId = -1;
	bool m_bPlaying;
	float m_fClipTime;		// in frames

	public void Play(string name)
	{
		clipId = -1;
		for (int i = 0; anim != null && i < anim.clips.Length; ++i)
			if (anim.clips[i].name == name) clipId = i;
		m_bPlaying = clipId >= 0;
		m_fClipTime = 0f;
	}

	void Update()
	{
		if (!m_bPlaying) return;
		tk2dSpriteAnimationClip clip = anim.clips[clipId];
		m_fClipTime += Time.deltaTime * clip.fps;
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && m_fClipTime >= clip.frameCount) {
			m_bPlaying = false;
			if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
		}
	}
}
