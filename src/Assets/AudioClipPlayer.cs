/*
 * Plays the game's fixed set of one-shot sound effects through static methods, so any script can
 * trigger a sound without holding a reference. Awake stores this component as a shared static
 * instance along with its AudioSource, and each Play method reads its clip and volume from that
 * instance, so none may be called before Awake has run.
 */
using UnityEngine;

//--------------------------------------------------------------
public class AudioClipPlayer : MonoBehaviour
{
	//----------------------------------------------------------
	[SerializeField]	AudioClip	itsLiftClip;
	[SerializeField]	float		itsLiftVolume;
	
	[SerializeField]	AudioClip	itsRemoveClip;
	[SerializeField]	float		itsRemoveVolume;
	
	[SerializeField]	AudioClip	itsFallClip;
	[SerializeField]	float		itsFallVolume;
	
	[SerializeField]	AudioClip	itsOopsClip;
	[SerializeField]	float		itsOopsVolume;
	
	[SerializeField]	AudioClip	itsDeadEndClip;
	[SerializeField]	float		itsDeadEndVolume;
	
	/// <summary>
	/// Shared by every static call; if several of these components wake, the last one's clips and
	/// volumes are used.
	/// </summary>
	static	AudioClipPlayer	itsPlayerInstance;
	
	static	AudioSource		itsAudio;
	
	//----------------------------------------------------------
	void Awake()
	{
		itsPlayerInstance = this;
		itsAudio = GetComponent<AudioSource>();
	}
	
	//----------------------------------------------------------
	public static void PlayLift()
	{
		// PlayOneShot lets this sound overlap any still playing from the same source.
		itsAudio.PlayOneShot(itsPlayerInstance.itsLiftClip, itsPlayerInstance.itsLiftVolume);
	}
	
	//----------------------------------------------------------
	public static void PlayRemove()
	{
		itsAudio.PlayOneShot(itsPlayerInstance.itsRemoveClip, itsPlayerInstance.itsRemoveVolume);
	}
	
	//----------------------------------------------------------
	public static void PlayFall()
	{
		itsAudio.PlayOneShot(itsPlayerInstance.itsFallClip, itsPlayerInstance.itsFallVolume);
	}

	//----------------------------------------------------------
	public static void PlayOops()
	{
		itsAudio.PlayOneShot(itsPlayerInstance.itsOopsClip, itsPlayerInstance.itsOopsVolume);
	}
	
	//----------------------------------------------------------
	public static void PlayDeadEnd()
	{
		itsAudio.PlayOneShot(itsPlayerInstance.itsDeadEndClip, itsPlayerInstance.itsDeadEndVolume);
	}
}
