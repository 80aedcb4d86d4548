/*
 * Moves an object in two steps. Speed and knockback accumulate in fields and are added to
 * desiredPosition, which SetAtDesiredPosition then rounds into the real x and y. The speed-change
 * methods cap speed at a limit chosen by the sneaking or running flag, and DampenSpeed and
 * DampenKnockback decay speed and knockback over time. Facing has eight codes: 0 for smaller y, 2
 * for smaller x, 4 for larger y, 6 for larger x, and odd codes for the diagonals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CRMovementObject : CRInteractable
{
	protected float maxSpeed;
	protected float accelaration;
	float xSpeed = 0;
	float ySpeed = 0;
	float knockX = 0;
	float knockY = 0;
	public int facing=0;
	private Vector2 desiredPosition;
	public CRObject attackPosition;
	public int movementCost = 1;
	public int movementCostOG = 1;
	public int prevMovementCost = 1;
	public int[] desiredGamePosition;
	public int[] lastGamePosition;
	public Boolean thinking = false;
	List< int[] > path = null;
	public Vector2 goalPosition;

	float sneakSpeed;
	float runSpeed;
	Boolean isSneaking;
	Boolean isRunning;

	public float GetMaxSpeed(){
		return maxSpeed;
	}

	public void SetRotationSpeed(float f){
		rotationSpeed = f;
	}
	public void RotateLeft()
	{
		rotation -= rotationSpeed;
	}
	public void RotateRight()
	{
		rotation += rotationSpeed;
	}

	/// <summary>
	/// Rounds away from the current position, so a fractional step still moves a whole pixel: with
	/// x at 10, a desired 10.3 gives 11 and a desired 9.7 gives 9.
	/// </summary>
	public void SetAtDesiredPosition(){


		if(desiredPosition.x < x){
			x = Mathf.Floor(desiredPosition.x);
		}else{
			x = Mathf.Ceil(desiredPosition.x);
		}
		if(desiredPosition.y < y){
			y = Mathf.Floor(desiredPosition.y);
		}else{
			y = Mathf.Ceil(desiredPosition.y);
		}

	}

	/// <summary>
	/// Pushes away from v, splitting the force by each axis's share of the Manhattan distance. With
	/// power 2 and v 3 left and 1 below in y, the force of 60 splits 75/25 into +45 x and +15 y.
	/// </summary>
	public void AddKnockbackByVector(Vector2 v, float power){
		power *= 30;


		float xDist = Mathf.Abs(v.x - x);
		float yDist = Mathf.Abs(v.y - y);
		// A point at the position itself gives no direction, so there is no knockback.
		if (xDist + yDist == 0) {
			return;
		}
		float combined = 100 / (xDist + yDist);

		float percentX = xDist * combined;
		float percentY = yDist * combined;
		float powerMulti = power / 100f;
		float xCALC = powerMulti * percentX;
		float yCALC = powerMulti * percentY;

		if(v.x > x ){
			xCALC *= -1;

		}

		if(v.y > y ){
			yCALC *= -1;

		}


		AddXKnockback(xCALC);
		AddYKnockback(yCALC);
	}

	/// <summary>
	/// Within one width or height of an axis the facing counts as straight, and the branch order
	/// resolves the cases that overlap.
	/// </summary>
	public void ChangeFacingToVector(Vector2 v){
		float xDist = Mathf.Abs(v.x - x);
		float yDist = Mathf.Abs(v.y - y);

		if(v.y < y && xDist < width){
			facing = 0;
		}else if(v.y > y && xDist < width){
			facing = 4;
		}else if(v.x < x && yDist < height){
			facing = 2;
		}else if(v.x > x && yDist < height){
			facing = 6;
		}else if(v.x < x && v.y < y){
			facing = 1;
		}else if(v.x > x && v.y < y){
			facing = 7;
		}else if(v.x < x && v.y > y){
			facing = 3;
		}else if(v.x > x && v.y > y){
			facing = 5;
		}



	}
	public Vector2 GetDesiredPosition(){
		return desiredPosition;
	}
	public void SetDesiredPosition(Vector2 v){
		desiredPosition = v;
	}
	/// <summary>
	/// Sneaking takes precedence over running. It halves the acceleration, while running doubles
	/// it. A speed already beyond the limit, for example after AddToYspeed, is left as it is.
	/// </summary>
	public void YspeedUp(){
		float maxMod = maxSpeed;
		float accellMod = accelaration;
		if(isSneaking){
			maxMod = sneakSpeed;
			accellMod = accelaration/2;
		}else if(isRunning){
			maxMod = runSpeed;
			accellMod = accelaration*2;
		}
		if(ySpeed < maxMod){
			ySpeed += accellMod;
			if(ySpeed > maxMod){
				ySpeed = maxMod;

			}
		}
	}
	public void YspeedDown(){
		float maxMod = maxSpeed;
		float accellMod = accelaration;
		if(isSneaking){
			maxMod = sneakSpeed;
			accellMod = accelaration/2;
		}else if(isRunning){
			maxMod = runSpeed;
			accellMod = accelaration*2;
		}
		if(ySpeed > -maxMod){
			ySpeed -= accellMod;
			if(ySpeed < -maxMod){
				ySpeed = -maxMod;
			}
		}
	}
	public void XSpeedLeft(){
		float maxMod = maxSpeed;
		float accellMod = accelaration;
		if(isSneaking){
			maxMod = sneakSpeed;
			accellMod = accelaration/2;
		}else if(isRunning){
			maxMod = runSpeed;
			accellMod = accelaration*2;
		}
		if(xSpeed > -maxMod){
			xSpeed -= accellMod;
			if(xSpeed < -maxMod){
				xSpeed = -maxMod;
			}
		}
	}
	public void XSpeedRight(){
		float maxMod = maxSpeed;
		float accellMod = accelaration;
		if(isSneaking){
			maxMod = sneakSpeed;
			accellMod = accelaration/2;
		}else if(isRunning){
			maxMod = runSpeed;
			accellMod = accelaration*2;
		}
		if(xSpeed < maxMod){
			xSpeed += accellMod;
			if(xSpeed > maxMod){
				xSpeed = maxMod;
			}
		}
	}
	public void SetYSpeed(float s)
	{
		ySpeed = s;
	}
	public void SetXSpeed(float s)
	{
		xSpeed = s;
	}
	public Boolean IsRunning(){
		return isRunning;
	}
	public Boolean IsSneaking(){
		return isSneaking;
	}

	public void SetRunning(){
		isRunning = true;
	}
	public void ClearRunning(){
		isRunning = false;
	}
	public void SetSneaking(){
		isSneaking = true;
	}
	public void ClearSneaking(){
		isSneaking = false;
	}
	/// <summary>
	/// Also derives run speed at 2.5 times and sneak speed at half, so 4 gives run 10 and sneak 2;
	/// a later SetMaxSpeed overwrites custom run and sneak values.
	/// </summary>
	public void SetMaxSpeed(float s){
		maxSpeed = s;
		runSpeed = s*2.5f;
		sneakSpeed = s/2;
	}
	public void SetRunSpeed(float s){
		runSpeed = s;
	}
	public void SetSneakSpeed(float s){
		sneakSpeed = s;
	}
	public void SetAccelleration(float a){
		accelaration = a;
	}
	public void AddToYspeed(float f){
		ySpeed += f;
	}
	public void AddToXspeed(float f){
		xSpeed += f;
	}
	public void ClearYSpeed(){
		ySpeed = 0;
	}
	public void ClearSpeeds(){
		xSpeed = 0;
		ySpeed = 0;
	}
	public void ClearXSpeed(){
		xSpeed = 0;
	}
	/// <summary>
	/// Diagonal movement is divided by 1.5 on each axis, so speeds of 3 and 4 advance 2 and about
	/// 2.67 per second.
	/// </summary>
	public void ApplySpeedsToDesiredPosition()
	{

		float slowdown = 1f;
		if(xSpeed!=0 && ySpeed != 0){
			slowdown = 1.5f;
		}
		if(xSpeed != 0)
		{
			desiredPosition.x += (xSpeed * Time.deltaTime)/slowdown;
		}
		if(ySpeed != 0)
		{
			desiredPosition.y += (ySpeed * Time.deltaTime)/slowdown;
		}


	}

	public void AddXKnockback(float amt)
	{
		knockX +=amt;
	}
	public void AddYKnockback(float amt)
	{
		knockY +=amt;
	}
	public void ClearAllKnockback()
	{
		knockX = 0;
		knockY = 0;
	}
	public void ClearCurrentKnockback()
	{
		knockX = 0;
		knockY = 0;
	}
	public void ApplyKnockback(){
		desiredPosition.x += (knockX * Time.deltaTime);
		desiredPosition.y += (knockY * Time.deltaTime);


	}

	/// <summary>
	/// Sets a velocity of magnitude maxSpeed pointing from start toward the first argument; the
	/// running and sneaking limits are not applied.
	/// </summary>
	public void straightLineTOwardsPoint(Vector2 direction,Vector2 start)
	{
		float angle = Mathf.Atan2(direction.y - start.y,direction.x - start.x);
		float speedxx = Mathf.Cos(angle) * maxSpeed;
		float speedyy = Mathf.Sin(angle) * maxSpeed;
		SetXSpeed(speedxx);
		SetYSpeed(speedyy);
	}


	/// <summary>
	/// Each side shrinks by four times its own size per second and is zeroed once it falls below
	/// deltaTime; at 0.02 seconds per frame, 45 becomes 41.4.
	/// </summary>
	public void DampenKnockback()
	{
		if(knockX>0){
			knockX-= Time.deltaTime*Mathf.Abs(knockX*4);
			if(Mathf.Abs(knockX)<Time.deltaTime){
				knockX = 0;
			}
		}else if(knockX < 0){

			knockX+= Time.deltaTime*Mathf.Abs(knockX*4);
			if(Mathf.Abs(knockX)<Time.deltaTime){
				knockX = 0;
			}
		}
		if(knockY>0){
			knockY-= Time.deltaTime*Mathf.Abs(knockY*4);
			if(Mathf.Abs(knockY)<Time.deltaTime){
				knockY = 0;
			}
		}else if(knockY < 0){
			knockY+= Time.deltaTime*Mathf.Abs(knockY*4);
			if(Mathf.Abs(knockY)<Time.deltaTime){
				knockY = 0;
			}
		}
	}
	public int GetFacing(){
		return facing;
	}
	/// <summary>
	/// When both speeds are zero, no branch matches and the facing is kept.
	/// </summary>
	public void CalculateFacing(){
		if(GetXspeed() > 0 && GetYSpeed() == 0)
		{
			facing = 6;
		}else if(GetXspeed() < 0 && GetYSpeed() == 0)
		{
			facing = 2;
		}else if(GetYSpeed() > 0 && GetXspeed() == 0)
		{
			facing = 4;
		}else if (GetYSpeed() < 0 && GetXspeed() == 0){
			facing = 0;
		}else if (GetYSpeed() < 0 && GetXspeed() < 0){
			facing = 1;
		}else if (GetYSpeed() > 0 && GetXspeed() < 0){
			facing = 3;
		}else if (GetYSpeed() < 0 && GetXspeed() > 0){
			facing = 7;
		}else if (GetYSpeed() > 0 && GetXspeed() > 0){
			facing = 5;
		}
	}
	public float GetKnockX(){
		return knockX;
	}
	public float GetKnockY(){
		return knockY;
	}
	public float GetXspeed(){
		return xSpeed;
	}
	public float GetYSpeed(){
		return ySpeed;
	}
	/// <summary>
	/// Reduces each speed toward zero by the acceleration per second, clamping at zero so the sign
	/// never flips.
	/// </summary>
	public void DampenSpeed()
	{
		if(xSpeed!=0){
			if(xSpeed > 0){
				xSpeed-= accelaration * Time.deltaTime;
				if(xSpeed<0){
					xSpeed = 0;
				}
			}else
			{
				xSpeed+= accelaration * Time.deltaTime;
				if(xSpeed>0){
					xSpeed = 0;
				}
			}
		}
		if(ySpeed!=0){
			if(ySpeed > 0){
				ySpeed-= accelaration * Time.deltaTime;
				if(ySpeed<0){
					ySpeed = 0;
				}
			}else
			{
				ySpeed+= accelaration * Time.deltaTime;
				if(ySpeed>0){
					ySpeed = 0;
				}
			}
		}
	}

	public List<int[]> GetPath(){
		return path;
	}
	public void ClearPath(){
		path = null;
	}
	public void SetPath(System.Collections.Generic.List<int[]> newpath){
		path = newpath;
	}

	/// <summary>
	/// Like the bounds used elsewhere, this box is centered, but on the desired position rather
	/// than x and y.
	/// </summary>
	public Rect DesiredBoundingBox(){
		return new Rect(desiredPosition.x-width/2, desiredPosition.y-height/2,
			width, height);
	}




}
