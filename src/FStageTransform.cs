/*
 * A plain bundle of the position, rotation and scale of a stage transform.
 */
using UnityEngine;

public struct FStageTransform
{
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 localScale;
}
