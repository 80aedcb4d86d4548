/*
 * Base for game objects that carry an id, details, spawn code, health, collidability and rotation
 * speed; subclasses fill the protected fields, and only the id has a public setter.
 */
using System;
using UnityEngine;

public class CRInteractable : CRObject
{
	private string id = "error";
	protected string details = "error";
	protected CRHealth health;
	protected Boolean isCollidable;
	protected float rotationSpeed;
	protected int spawnCode;


	public CRInteractable()
	{


	}
	public CRHealth Health(){
		return health;
	}
	public void SetId(String str){
		id = str;
	}
	public string GetId(){
		return id;
	}
	public int GetSpawnCode(){
		return spawnCode;
	}
	public string GetDetails(){
		return details;
	}
	public Boolean IsCollidable(){
		return isCollidable;
	}

}
