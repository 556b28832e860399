using UnityEngine;
using System.Collections;

/// <summary>
/// Play audio.
/// </summary>
public class PlayAudio : MonoBehaviour {
	/// <summary>
	/// The _a click.
	/// </summary>
public AudioClip _aClick;
	/// <summary>
	/// The _a golden ball.
	/// </summary>
	public AudioClip _aGoldenBall;
	/// <summary>
	/// The _a post stand front.
	/// </summary>
	public AudioClip _aPostStandFront;
	/// <summary>
	/// The _a ball through post stand.
	/// </summary>
	public AudioClip _aBallThroughPostStand;
	/// <summary>
	/// The _a wood box.
	/// </summary>
	public AudioClip _aWoodBox;
	/// <summary>
	/// The _a light stand.
	/// </summary>
	public AudioClip _aLightStand;

	/// <summary>
	/// The _a ground hit.
	/// </summary>
	public AudioClip _aGroundHit;
	/// <summary>
	/// The _a post stand hit.
	/// </summary>
	public AudioClip _aPostStandHit;
	/// <summary>
	/// The _a aeroplane hit.
	/// </summary>
	public AudioClip _aAeroplaneHit;
	/// <summary>
	/// The _a balloon crane rope hit.
	/// </summary>
	public AudioClip _aBalloonCraneRopeHit;
	/// <summary>
	/// The _a bird hit.
	/// </summary>
	public AudioClip _aBirdHit;
	/// <summary>
	/// The _a hanging weight.
	/// </summary>
	public AudioClip _aHangingWeight;
	/// <summary>
	/// The _a moon hit.
	/// </summary>
	public AudioClip _aMoonHit;
	/// <summary>
	/// The _a tree hit.
	/// </summary>
	public AudioClip _aTreeHit;
	/// <summary>
	/// The _a balloon hit.
	/// </summary>
	public AudioClip _aBalloonHit;
	/// <summary>
	/// The _a golden ball collection.
	/// </summary>
	public AudioClip _aGoldenballCollection;
	/// <summary>
	/// The _a roof hit.
	/// </summary>
	public AudioClip _aRoofHit;
	/// <summary>
	/// The _a side boundry.
	/// </summary>
	public AudioClip _aSideBoundry;
	/// <summary>
	/// The _a car.
	/// </summary>
	public AudioClip _aCar;
	/// <summary>
	/// The _a crane.
	/// </summary>
	public AudioClip _aCrane;
	/// <summary>
	/// The _a bin.
	/// </summary>
	public AudioClip _aBin;
	/// <summary>
	/// The _a pumpkin.
	/// </summary>
	public AudioClip _aPumpkin;
	/// <summary>
	/// The _a fence.
	/// </summary>
	public AudioClip _aFence;
	/// <summary>
	/// The _a iron gate.
	/// </summary>
	public AudioClip _aIronGate;

	/// <summary>
	/// The _a happy.
	/// </summary>
	public AudioClip _aHappy;
	/// <summary>
	/// The _a sad.
	/// </summary>
	public AudioClip _aSad;

	/// <summary>
	/// The _a happy new.
	/// </summary>
	public AudioClip _aHappyNew;

	/// <summary>
	/// The _a sad new.
	/// </summary>
	public AudioClip _aSadNew;

	/// <summary>
	/// The _a throw.
	/// </summary>
	public AudioClip _aThrow;

	/// <summary>
	/// The _a star1.
	/// </summary>
	public AudioClip _aStar1;
	/// <summary>
	/// The _a star2.
	/// </summary>
	public AudioClip _aStar2;
	/// <summary>
	/// The _a star3.
	/// </summary>
	public AudioClip _aStar3;

	/// <summary>
	/// The _a play text.
	/// </summary>
	public AudioClip _aPlayText;
	/// <summary>
	/// The _a character.
	/// </summary>
	public AudioClip _aCharacter;
	/// <summary>
	/// The _a title.
	/// </summary>
	public AudioClip _aTitle;
	/// <summary>
	/// The _a popup sound.
	/// </summary>
	public AudioClip _aPopUp;

	// Delegate declaration.
	/// <summary>
	/// Delegate object.
	/// </summary>
	public delegate void AudioCallback();

	/// <summary>
	/// Plaies the sound I.
	/// </summary>
	/// <param name="clip">Clip.</param>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlaySound_newStyle(AudioClip clip,float pfVolume)
	{
		// This is checked first, so a muted game adds no AudioSource and starts no coroutine.
		if (!DataHandler.GetSoundStatus ())
			return;

		// Each call gets a fresh AudioSource, so clips can overlap, each at its own volume,
		// without cutting each other off.
		AudioSource audioSourceTemp = gameObject.AddComponent<AudioSource>();
		// AudioSource.volume is clamped to 0..1. PlayOneShot plays at this volume times its
		// default scale of 1.
		audioSourceTemp.volume = pfVolume;
		audioSourceTemp.PlayOneShot (clip);
		// clip must not be null, because its length is read after the source has already been
		// added. The source is removed once the clip's length has elapsed.
		StartCoroutine(DelayedCallback (clip.length,() =>
		                                {
			// Only the component is destroyed, so this GameObject and its other sources are left
			// in place.
			Destroy (audioSourceTemp);
		}
		               ));
	}

	/// <summary>
	/// Delayeds the callback.
	/// </summary>
	/// <returns>The callback.</returns>
	/// <param name="time">Time.</param>
	/// <param name="callback">Callback.</param>
	IEnumerator DelayedCallback(float time,AudioCallback callback)
	{
		// WaitForSeconds uses scaled time. With Time.timeScale at 0 the source stays until time
		// resumes; at timeScale 2, a 1 s clip's source goes after 0.5 s of real time.
		yield return new WaitForSeconds (time);
		// The callback runs once, on the main thread, after the delay.
		callback ();
	}

	/// <summary>
	/// Plaies the click sound.
	/// </summary>
	public void PlayClickSound()
	{
		// The click, golden ball, throw, star, title, character, play-text and popup sounds always
		// play at volume 1.
		PlaySound_newStyle (_aClick,1);
	}

	/// <summary>
	/// Plaies the golden ball sound.
	/// </summary>
	public void PlayGoldenBallSound()
	{
		PlaySound_newStyle (_aGoldenBall, 1);
	}

	/// <summary>
	/// Plaies the post stand front sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayPostStandFrontSound(float pfVolume)
	{
		// Hit sounds pass pfVolume straight through, so callers set the loudness of each impact.
		PlaySound_newStyle (_aPostStandFront, pfVolume);
	}

	/// <summary>
	/// Plaies the ball through post stand sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayBallThroughPostStandSound(float pfVolume)
	{
		PlaySound_newStyle (_aBallThroughPostStand, pfVolume);
	}

	/// <summary>
	/// Plaies the wood box hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayWoodBoxHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aWoodBox, pfVolume);
	}

	/// <summary>
	/// Plaies the light stand hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayLightStandHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aLightStand, pfVolume);
	}

	/// <summary>
	/// Plaies the ground hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayGroundHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aGroundHit, pfVolume);
	}

	/// <summary>
	/// Plaies the post stand hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayPostStandHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aPostStandHit, pfVolume);
	}

	/// <summary>
	/// Plaies the aeroplane hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayAeroplaneHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aAeroplaneHit, pfVolume);
	}

	/// <summary>
	/// Plaies the balloon crane rope hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayBalloonCraneRopeHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aBalloonCraneRopeHit, pfVolume);
	}

	/// <summary>
	/// Plaies the bird hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayBirdHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aBirdHit, pfVolume);
	}

	/// <summary>
	/// Plaies the hanging weight hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayHangingWeightHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aHangingWeight, pfVolume);
	}

	/// <summary>
	/// Plaies the moon hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayMoonHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aMoonHit, pfVolume);
	}

	/// <summary>
	/// Plaies the tree hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayTreeHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aTreeHit,pfVolume);
	}

	/// <summary>
	/// Plaies the balloon hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayBalloonHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aBalloonHit, pfVolume);
	}

	/// <summary>
	/// Plaies the golden ball hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayGoldenBallHitSound(float pfVolume)
	{
		// This plays _aGoldenballCollection, not _aGoldenBall, which only PlayGoldenBallSound
		// uses.
		PlaySound_newStyle (_aGoldenballCollection, pfVolume);
	}

	/// <summary>
	/// Plaies the roof hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayRoofHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aRoofHit, pfVolume);
	}

	/// <summary>
	/// Plaies the side boundry hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlaySideBoundryHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aSideBoundry, pfVolume);
	}

	/// <summary>
	/// Plaies the car hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayCarHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aCar, pfVolume);
	}

	/// <summary>
	/// Plaies the crane hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayCraneHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aCrane, pfVolume);
	}

	/// <summary>
	/// Plaies the bin hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayBinHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aBin, pfVolume);
	}

	/// <summary>
	/// Plaies the pumpkin hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayPumpkinHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aPumpkin, pfVolume);
	}

	/// <summary>
	/// Plaies the fence hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayFenceHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aFence, pfVolume);
	}

	/// <summary>
	/// Plaies the iron gate hit sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayIronGateHitSound(float pfVolume)
	{
		PlaySound_newStyle (_aIronGate, pfVolume);
	}

	/// <summary>
	/// Plaies the happy sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlayHappySound(float pfVolume)
	{
		// pfVolume is not used here: _aHappyNew always plays at volume 1, and no method in this
		// class plays _aHappy.
		PlaySound_newStyle (_aHappyNew, 1);
	}

	/// <summary>
	/// Plaies the sad sound.
	/// </summary>
	/// <param name="pfVolume">Pf volume.</param>
	public void PlaySadSound(float pfVolume)
	{
		// This likewise plays _aSadNew at volume 1 regardless of pfVolume; no method in this class
		// plays _aSad.
		PlaySound_newStyle (_aSadNew, 1);
	}

	/// <summary>
	/// Plaies the throw sound.
	/// </summary>
	public void PlayThrowSound()
	{
		PlaySound_newStyle (_aThrow,1);
	}

	/// <summary>
	/// Plaies the star1 sound.
	/// </summary>
	public void PlayStar1Sound()
	{
		PlaySound_newStyle (_aStar1, 1);
	}

	/// <summary>
	/// Plaies the star2 sound.
	/// </summary>
	public void PlayStar2Sound()
	{
		PlaySound_newStyle (_aStar2, 1);
	}

	/// <summary>
	/// Plaies the star3 sound.
	/// </summary>
	public void PlayStar3Sound()
	{
		PlaySound_newStyle (_aStar3, 1);
	}

	/// <summary>
	/// Plaies the title sound.
	/// </summary>
	public void PlayTitleSound()
	{
		PlaySound_newStyle (_aTitle, 1);
	}

	/// <summary>
	/// Plaies the character sound.
	/// </summary>
	public void PlayCharacterSound()
	{
		PlaySound_newStyle (_aCharacter, 1);
	}

	/// <summary>
	/// Plaies the play text sound.
	/// </summary>
	public void PlayPlayTextSound()
	{
		PlaySound_newStyle (_aPlayText, 1);
	}

	/// <summary>
	/// Plaies the popup sound.
	/// </summary>
	public void PlayPopupSound()
	{
		PlaySound_newStyle (_aPopUp, 1);
	}

}
