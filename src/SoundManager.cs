/*
 * Holds the game's audio sources and plays them when asked. Put, error and eat sounds are each
 * picked at random from a pool, while the clock, clock-end and game-begin sounds are played
 * directly. Awake builds the pools, so the random play methods work only after it has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

	//sounds
	public AudioSource put1;
	public AudioSource put2;
	public AudioSource put3;
	public AudioSource put4;
	public AudioSource put5;
	
	public AudioSource error1;
	public AudioSource error2;
	public AudioSource error3;
	public AudioSource error4;
	public AudioSource error5;
	public AudioSource error6;
	public AudioSource error7;
	
	public AudioSource eat1;
	public AudioSource eat2;
	public AudioSource eat3;

	public AudioSource clock;
	public AudioSource clockEnd;
	public AudioSource gameBegin;
	
	//container
	private List<AudioSource> putList;
	private List<AudioSource> errorList;
	private List<AudioSource> eatList;

	void Awake()
	{
		putList = new List<AudioSource> ();
		errorList = new List<AudioSource> ();
		eatList = new List<AudioSource> ();
			
		putList.Add (put1);
		putList.Add (put2);
		putList.Add (put3);
		putList.Add (put4);
		putList.Add (put5);

		errorList.Add (error1);
		errorList.Add (error2);
		errorList.Add (error3);
		errorList.Add (error4);
		errorList.Add (error5);
		errorList.Add (error6);
		errorList.Add (error7);

		eatList.Add (eat1);
		eatList.Add (eat2);
		eatList.Add (eat3);
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so 5 picks an index from 0 to 4,
	/// one for each of the five put sources. The bounds here and in the other two methods are fixed
	/// numbers and are not read from the list counts.
	/// </summary>
	public void playPut()
	{
		putList[Random.Range (0, 5)].Play();
	}

	public void playError()
	{
		errorList[Random.Range (0, 7)].Play();
	}

	public void playEat()
	{
		eatList[Random.Range (0, 3)].Play();
	}

	public void playClock()
	{
		// Looping is set on every call, so the tick repeats until stopClock is called.
		clock.loop = true;
		clock.Play();
	}

	public void stopClock()
	{
		clock.Stop();
	}
	
	public void playClockEnd()
	{
		clockEnd.Play();
	}

	public void stopSounds()
	{
		clockEnd.Stop();
	}

	public void playGameBegin()
	{
		gameBegin.Play();
	}

}
