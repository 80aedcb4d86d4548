/*
 * Draws a motion trail behind a tracked object. Until time runs out it drops a copy of the tracked
 * sprite into the active container every 0.006 seconds, placed over the object. Each copy fades at
 * 5 alpha per second and is removed once invisible, and complete reports when no copies remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Blur
{
	private float time;
	private List<CRObject> objects;
	private CRObject tracked;

	private float counter;
	private float counterOG = 0.006f;

	public Blur(float f, CRObject parent)
	{
		time = f;
		objects = new List<CRObject>();
		tracked = parent;
		this.AddObject();
		counter = counterOG;
	}
	
	private void AddObject()
	{
		// No copy is made while the tracked object has no container, because its position could
		// not be converted.
		if(tracked.container != null)
		{
			CRObject blurObj = new CRObject();
			blurObj.SetSprite(tracked.GetElement().name);

			blurObj.scaleX = tracked.scaleX;
			blurObj.alpha = 0.9f;
			this.objects.Add(blurObj);
			// Converts the position from the tracked object's own container into the active
			// container's space, so the copy lines up on screen.
			Vector2 p = TileManager.GetActiveContainer().OtherToLocal(tracked.container, tracked.GetPosition());
			blurObj.SetPosition(p);

			TileManager.GetActiveContainer().AddChild(blurObj);

			// Sorts just above the tracked object.
			blurObj.sortZ = tracked.sortZ + 0.001f;
		}
	}

	public bool complete()
	{
		return (objects.Count <= 0);
	}

	public void Update()
	{
		time -= Time.deltaTime;

		if(counter <= 0 && time > 0)
		{
			counter = counterOG;
			this.AddObject();
		}
		else
		{
			counter -= Time.deltaTime;
		}

		//update each object
		for(int i = 0; i < objects.Count; i++)
		{
			objects[i].alpha -= 5 * Time.deltaTime;

			//remove the object when gone
			if(objects[i].alpha <= 0)
			{
				objects[i].RemoveAllChildren();
				objects[i].RemoveFromContainer();
				// Removing the copy shifts the next one into index i, which the loop then passes
				// over until the next frame.
				objects.RemoveAt(i);
			}
		}
	}

}
