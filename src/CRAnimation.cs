using System;
using UnityEngine;

/// <summary>
/// Frame animation over atlas elements named with a base name plus a 1-based number, e.g. "walk1"
/// to "walk4".
/// </summary>
public class CRAnimation
{

	int numFrames;
	public float speed = 8;
	float frameCount=0;

	FAtlasElement[] frames;

	/// <summary>
	/// Values below -1 mean not started; RunAnimation raises them to -1 so the first step lands on
	/// frame 0, or, running backwards, to one past the end so the first step lands on the last frame.
	/// </summary>
	int currentIndex=-99;

	public int direction = 1;
	bool repeats = true;

	string animString="";

	bool complete = false;

	//anything less than 1 means that the element does not exist
	int broken=0;


    //keeps track of which value was ran last, lets us know what animation state we are at
    public int lastIndex = -99;

    public bool started = false;

	public bool Broken()
	{
		//just check for first frame, or the still image named by the base name alone
		if (broken >= 2) {
			return true;
		} else {

			//so we dont reload this everytime
			if (broken == 0) {
				if (Futile.atlasManager.HasAtlasElement (numFrames == 0 ? animString : animString + "1")) {
					broken = 1;
				} else {
					broken = 2;
					return true;
				}
			} 

			return false;

		}
	}

	public int NumFrames()
	{
		return numFrames;
	}

	public string GetAnimString()
	{
		return animString;
	}

	public void SetupAnimation(string str, int _numframes, bool loops)
	{
        animString = str;


        numFrames = _numframes;

        repeats = loops;
	}

	void AllocateFrames()
	{
		if (Broken()) {
			return;
		}

		// Zero frames means a single still image named by the base name alone, without a number.
		if (numFrames == 0) {
			numFrames = 1;
			frames = new FAtlasElement[1];
			frames [0] = Futile.atlasManager.GetElementWithName (animString);
			return;
		}

		frames = new FAtlasElement[numFrames];

		for (int i = 0; i < numFrames; i++) {
			int val = i + 1;
			frames [i] = Futile.atlasManager.GetElementWithName (animString + val);
		}
	}

	/// <summary>
	///  Inserts a new AtlanElement frame at the given index
	/// </summary>
	/// <param name="str">Name of the AtlanElement to insert</param>
	/// <param name="index">Index freame in the array where you want to insert it</param>
	public void InsertFrameAtIndex(string str, int index)
	{
		// Check for errors, null strings and images that don't exist, may need to watch out for empty strings
		if (!Futile.atlasManager.HasAtlasElement(str))
		{
			return;
		}
		// Need to make sure newly created array isnt .Length==0
		if (frames == null)
		{
			AllocateFrames();
			// A broken animation allocates no frames and is never drawn, so there is nothing to insert into.
			if (frames == null)
			{
				return;
			}
		}

		// Create new array with an increase in size by 1 from original array
		FAtlasElement[] newFrames = new FAtlasElement[frames.Length + 1];

		// Read position in the old array, which lags one behind the write position after the
		// inserted slot.
		int thingo = 0;

		// Loop through so we can insert our new frame into the new index slot.
		for(int i=0; i < newFrames.Length; i++)
		{
			if (i == index)
			{
				newFrames[i] = Futile.atlasManager.GetElementWithName(str);
			}
			else
			{
				newFrames[i] = frames[thingo];
				thingo++;
			}
		}

		// Overwrite Original Array
		this.frames = newFrames;
		this.numFrames = newFrames.Length;

	}

	public void CallDone()
	{
		complete = true;
	}

	public void ResetAnimation(){

		currentIndex = -1;
		frameCount = 0;
		complete = false;
	}

	public void ClearFrameCount()
	{
		frameCount=0;
	}

	public int GetCurrentIndex()
	{
		return currentIndex;
	}

	public int GetLength()
	{
		if (numFrames > 0) {
			return numFrames;
		} else {
			if (frames != null) {
				return frames.Length;
			} else {
				return 0;
			}
		}
	}

    public void ClearComplete()
    {
        complete = false;
    }

    

	public void ForceAnimateAtIndex(CRObject ob, int newIndex)
	{
		if (Broken ()) {
			return;
		}

		if (frames == null) {
			AllocateFrames ();
		}

        // Only the lower bound is clamped; an index past the last frame will throw.
        if (newIndex < 0)
        {
            newIndex = 0;
        }

        if (frames != null)
        {
            currentIndex = newIndex;
            ob.SetElement(frames[currentIndex]);

            complete = false;


        }
			
	}

	public void RunAnimationAtIndex(CRObject ob, int newIndex)
	{
		if (Broken ()) {
			return;
		}

		if (frames == null) {
			AllocateFrames ();
		}

		if (frames != null) {
			if (newIndex < frames.Length && newIndex>=0) {
				currentIndex = newIndex;
				ob.SetElement (frames [currentIndex]);
				complete = false;
			}
		}


	}

	public bool Done()
	{
		return complete;
	}

	public bool Reversed()
	{
		if (direction > 0) {
			return false;
		} else {
			return true;
		}
	}

	public void SetAnimationDirection(int i)
	{
		direction = i;
	}

	public void RunAnimation(CRObject ob)
	{
		if (Broken ()) {
			return;
		}

		if (frames == null) {
			AllocateFrames ();
		}

		if (complete) {
			return;//nothing to do here! we are drawing just the first frame and recalcing never
		}

        //reset back if we havnt gotten going yet
        lastIndex = currentIndex;

        if (currentIndex < -1)
        {
            currentIndex = direction < 0 ? frames.Length : -1;
        }

        // frameCount grows by 60 per second, so speed 8 advances about 7.5 frames per second
        // regardless of real frame rate.
        if (frameCount >= speed )
        {
			currentIndex += direction;
			
			// Non-looping animations stop on the end frame in either direction and set complete;
			// looping ones wrap around.
			if (!repeats) {
				if (currentIndex >= frames.Length) {
					currentIndex = frames.Length - 1;
					complete = true;
					frameCount = 0;
					
					//just show the last frame before end
					return;
				} else if (currentIndex < 0) {
					currentIndex = 0;
					complete = true;
					frameCount = 0;
				}
			}

			if (repeats) {
				if (currentIndex >= frames.Length) {
					currentIndex = 0;
				} else if (currentIndex < 0) {
					currentIndex = frames.Length - 1;
				}
			} 


			if (currentIndex >=0 && currentIndex < frames.Length) {
				ob.SetElement (frames [currentIndex]);
			}
			frameCount = 0;
		}

		float targetFramerate = 60;

		frameCount += targetFramerate * Time.deltaTime;

		started = true;
	}

}
