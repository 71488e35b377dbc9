// Stand-in for UnityEngine.AudioSource: keeps its clip and settings and the play state; sounds nothing.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;
		bool mPlaying;
		float mPlayedBefore;
		float mStartTime;

		// 播放位置, 按真实时间走, 与 Unity 一样不受 timeScale 影响
		public float time
		{
			get { return mPlaying ? mPlayedBefore + Time.realtimeSinceStartup - mStartTime : mPlayedBefore; }
		}

		public bool isPlaying
		{
			get { return mPlaying && clip != null && (loop || time < clip.length); }
		}

		public void Play()
		{
			mPlayedBefore = 0f;
			mStartTime = Time.realtimeSinceStartup;
			mPlaying = true;
		}

		public void Pause()
		{
			if (!mPlaying) return;
			mPlayedBefore = time;
			mPlaying = false;
		}

		public void Stop()
		{
			mPlaying = false;
			mPlayedBefore = 0f;
		}
	}
}
