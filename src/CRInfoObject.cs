/*
 * Holds an id, a details text and a spawn code for a display object; only the id can be set.
 */
using System;
using UnityEngine;

public class CRInfoObject : CRObject
{
	private string id = "error";
	protected string details = "error";
	protected int spawnCode;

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
}
