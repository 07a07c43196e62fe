using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioClip Button;
	public AudioClip running;
	public AudioClip slides;
	public AudioClip plantEat;
	public AudioClip hit;
	public AudioClip whirPool;
	public AudioClip booster;
	public AudioClip failed;
	public AudioClip sucess;
	public AudioClip keySound;
	public AudioClip[] backGrounds;

	public AudioSource oneShot;
	public AudioSource oneShotLooper;
	public AudioSource backGround;

	public void PlayOneShots(AudioClip clip)
	{
		oneShot.PlayOneShot(clip);
	}

	public void StopOneShot()
	{
		oneShot.Stop();
	}

	public void StopOneShotLooper()
	{
		oneShotLooper.Stop();
	}

	public void StopBgs()
	{
		backGround.Stop();
	}

	public void PlayBackGround(int index)
	{
		backGround.clip = backGrounds[index];
		backGround.Play();
	}
}
