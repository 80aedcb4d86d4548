/*
 * Represents a grid-based game character that carries equipment, status counters and a child
 * GameSprite, and drives that sprite's animation each frame. Animate is the per-frame entry point.
 * It picks one state in priority order: stuck to another actor, win, dead, held, prep, pickup,
 * moving, attacking, then standing or idle. The chosen state is tracked in currentANimation, so
 * entry work such as hiding the weapon sprite or resetting an animation runs only when the state
 * changes. Grid moves go through desiredGamePosition and are committed by
 * SetAtDesiredPositionIndex, while JumpSprite turns the remaining distance to goalPosition into a
 * jump arc and frame. SetGameSprite has to run before SetupAnimations and Animate, because both
 * use the sprite it creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CRActor : CRMovementObject
{
	public int noMovement = 3;
	public int spawnRules = 0;
	public Boolean onFire = false;
	/// <summary>
	/// Water depth under the actor. At 0 Animate shows the whole sprite, at 1 it wipes the sprite
	/// to 0.65, and above 1 it wipes it to 0. Any value above 0 also flattens the jump arc in
	/// JumpSprite.
	/// </summary>
	public int waterLevel = 0;
	public Boolean noWater = false;
	/// <summary>
	/// Countdown for sparkles during an attack with a special weapon; it only counts down while it
	/// is positive.
	/// </summary>
	float specialCounter = 0;
	public int HP = 10;
	public int HPOG = 10;
	public Boolean pathClear = false;
	public LightSource lightsource;
	public int[] lastPos = new int[2];
	public List<Item> loot;
	/// <summary>
	/// While this is above zero, Animate hides the game sprite; at zero or below, the sprite is
	/// shown again.
	/// </summary>
	public int invisible = 0;
	public int confused = 0;
	public string swapNPC = null;
	public int bonusAttack = 0;
	public int bonusArmor = 0;
	public int permbonusAttack = 0;

	public Boolean shopKeeper = false;
	public BSPnode currentRoom;

	/// <summary>
	/// Seconds until the next status sparkle. It decays at half rate, plus another half rate for
	/// each active status among invulnerability, bonus armor and bonus attack.
	/// </summary>
	public float specialFXcooldown = 0;
	public int invulnerableFrames = 0;
	public int animateprepframe = 0;
	public string name;
	public string spawnstring;
	public Boolean dead = false;
	Item weapon = null;
	public Item armor = null;
	public Item potion = null;
	public Boolean showStand = false;
	public Boolean holdAnimation = false;
	/// <summary>
	/// Animation state code: 1 stand, 2 idle, 3 jump, 4 attack, 5 pickup, 6 dead, 7 win hold.
	/// </summary>
	int currentANimation = 0;

	GameSprite gamesprite = null;

	public bool NEEDSUPDATE = false;


	string dialogueString;

	public FLabel facingLabel = null;
	public FLabel actionLabel = null;
	public FLabel jobLabel = null;

	/// <summary>
	/// When set, Animate pins this actor to the sticker's position and loops its attack animation
	/// before doing anything else.
	/// </summary>
	public CRActor sticker = null;
	public Boolean stuck = false;

	public Boolean jumpAnim = false;

	public int team = 0;
	public Boolean pickup = false;
	public AI ai = null;
	/// <summary>
	/// Hop height used by JumpSprite when the actor is not travelling. SetIdleJump sets it to 16,
	/// and it decays by 50 per second.
	/// </summary>
	public float idleJump = 0;

	public CRObject enemySprite;


	public Item GetWeapon(){
		return weapon;
	}
	public void SetWeapon(Item item){
		weapon = item;
	}

	/// <summary>
	/// Sums the costs of the equipped items plus current HP; for example, a weapon costing 5, armor
	/// costing 3, no potion and HP 10 give 18.
	/// </summary>
	public int GetScore(){
		int score = 0;
		if(weapon!=null){score += weapon.cost;}
		if(armor!=null){score += armor.cost;}
		if(potion!=null){score += potion.cost;}
		score += HP;

		return score;
	}

	/// <summary>
	/// Detaches the weapon's attack sprite from its container before dropping the reference; a
	/// weapon is expected to be equipped.
	/// </summary>
	public void RemoveWeapon(){
		if(weapon.GetWeapon().attackSprite != null){
			weapon.GetWeapon().attackSprite.RemoveFromContainer();
		}
		weapon = null;
	}

	/// <summary>
	/// Returns null when there is no weapon, or when the weapon carries no weapon data.
	/// </summary>
	public AttackSprite GetAttackSprite(){
		if(weapon!=null){
			if(weapon.GetWeapon()!=null){
				return weapon.GetWeapon().attackSprite;
			}
		}


		return null;
	}

	public void Sparkle(){
		// Random.Range with int arguments excludes the maximum, so this spawns 6 to 11 sparkles.
		// Each is placed within the sprite's bounds around its center.
		for(int i = UnityEngine.Random.Range(6,12);i>0;i--){
			FXObject fx = new FXObject();
			fx.CallOUtlineSparkle();
			fx.x = UnityEngine.Random.Range(-gamesprite.width/2,gamesprite.width/2);
			fx.y = UnityEngine.Random.Range(-gamesprite.height/2,gamesprite.height/2);
			gamesprite.AddChild(fx);
			SpecialFX.runSpecialEffect(fx);
		}
	}

	public void SetIdleJump(){
		idleJump = 16;
	}

	/// <summary>
	/// Uses distance to goalPosition, or idleJump, as the jump's progress. Scaled so that one tile
	/// reads 200, the height folds back past 100, so the arc peaks halfway. With tile width 20 and
	/// 15 pixels left, the height is 150, folded to 50, so the offset is 4.5. The frame progress is
	/// 5 × 15 = 75, which gives frame 2.
	/// </summary>
	public void JumpSprite(){
		if(GetPosition() != goalPosition || idleJump > 0 ){
			float pixelMultiplier = 200 / TileManager.TileWidth();
			float height =  pixelMultiplier * Vector2.Distance(GetPosition(),goalPosition);
			// An in-place hop uses idleJump instead of the distance; 16 × 10 gives 160, which
			// folds back to 40.
			if(idleJump > 0 ){
				height =  pixelMultiplier * ((float)idleJump);

			}

			if(height>100){
				height = 100 - (height - 100);
			}
			float heightMultipler = 0.09f;
			// In water the arc is lowered to 0.02 per unit of height, so a peak of 100 lifts 2
			// pixels instead of 9.
			if(waterLevel > 0){
				heightMultipler = 0.02f;
			}
			gamesprite.y = Mathf.Floor(gamesprite.orign.y + heightMultipler * (float)height);

			pixelMultiplier = 100 / TileManager.TileWidth();
			float percentJump =  pixelMultiplier * Vector2.Distance(GetPosition(),goalPosition);
				if(idleJump > 0 ){
				percentJump =  pixelMultiplier * ((float)idleJump);
					// At 50 per second, a hop of 16 lasts about 0.32 seconds.
					idleJump -= Time.deltaTime * 50;
				}
			if(percentJump <25){
				gamesprite.jump.ForceAnimateAtIndex(gamesprite,0);
			}else if(percentJump <35){
				gamesprite.jump.ForceAnimateAtIndex(gamesprite,1);
			}else if(percentJump <85){
				gamesprite.jump.ForceAnimateAtIndex(gamesprite,2);
			}else{
				gamesprite.jump.ForceAnimateAtIndex(gamesprite,3);
			}


		}

	}

	/// <summary>
	/// Returns true when (xx, yy) is on the same column or row and ahead in the facing direction.
	/// While a move is pending, the check is made from the pending position. Facing codes are 0 for
	/// smaller y, 2 for larger y, 1 for smaller x and 3 for larger x, as SetAtDesiredPositionIndex
	/// assigns them.
	/// </summary>
	public bool FacingPOsition(int xx,int yy){
		int[] testPos = gamePosition;
			if(desiredGamePosition[0] != gamePosition[0] || desiredGamePosition[1] != gamePosition[1]){
				testPos = desiredGamePosition;
			}

		if(facing == 0){
			if(xx == testPos[0] && yy < testPos[1]){
				return true;
			}
		}else if(facing == 2){
			if(xx == testPos[0] && yy > testPos[1]){
				return true;
			}
		}else if(facing == 1){
			if(yy== testPos[1] && xx< testPos[0]){
				return true;
			}
		}else if(facing == 3){
			if(yy== testPos[1] && xx> testPos[0]){
				return true;
			}

		}
		return false;

	}
	/// <summary>
	/// Allocates the three grid-position arrays the grid methods index into, and a light source of
	/// power 1 with its own tracked-position array.
	/// </summary>
	public CRActor()
	{
		SetId(UnityEngine.Random.Range(0,10000).ToString());
		gamePosition = new int[2];
		desiredGamePosition = new int[2];
		lastGamePosition = new int[2];
		shouldSortByZ = true;
		health = new CRHealth();
		lightsource = new LightSource();

		lightsource.power = 1;
		lightsource.trackedPosition = new int[2];

	}
	/// <summary>
	/// Commits the pending grid move, keeps the previous cell, and faces along the step. X is
	/// tested first, so a diagonal step faces horizontally; a zero step leaves facing unchanged.
	/// </summary>
	public void SetAtDesiredPositionIndex(){


		lastGamePosition[0] = gamePosition[0];
		lastGamePosition[1] = gamePosition[1];
		gamePosition[0] = desiredGamePosition[0];
		gamePosition[1] = desiredGamePosition[1];


		if( lastGamePosition[0] < gamePosition[0] ){
			facing = 3;

		}else if( lastGamePosition[0] > gamePosition[0] ){
			facing = 1;

		}else if( lastGamePosition[1] < gamePosition[1] ){
			facing = 2;

		}else if(lastGamePosition[1] > gamePosition[1]){
			facing = 0;
		}


	}
	/// <summary>
	/// Hides the weapon sprite only on entering the stand state.
	/// </summary>
	public void SetStand(){
		if(currentANimation!=1)
		{
			if(GetAttackSprite() != null){
				weapon.GetWeapon().attackSprite.Hide();
			}
		}
		currentANimation = 1;
		gamesprite.SetElement(gamesprite.stand);
		SetGamespriteToOrigin();
	}
	/// <summary>
	/// True for the jump, attack and pickup states.
	/// </summary>
	public bool IsAnimating(){
		if(currentANimation==3 || currentANimation==4 || currentANimation==5){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Forces jump frame 0 and freezes Animate after its win and dead checks, so the frame stays
	/// until holdAnimation is set false.
	/// </summary>
	public void PrepFrame(){
		holdAnimation = true;
		gamesprite.jump.ForceAnimateAtIndex(gamesprite,0);

	}
	public void ShootPrepFrame(){
		holdAnimation = true;
		gamesprite.attack.ForceAnimateAtIndex(gamesprite,0);

	}
	/// <summary>
	/// False when no dead animation has been set.
	/// </summary>
	public bool DeadDone(){
		if(gamesprite.dead != null){
			if(gamesprite.dead.Done() == true){
				return true;
			}
		}
		return false;
	}
	public void Animate(){
		// Stuck handling comes before everything, including visibility, water and death, and loops
		// the attack animation while attached.
		if(sticker!=null){
			this.attackPosition = sticker;
			SetPosition(attackPosition.GetPosition());
			SetDesiredPosition(attackPosition.GetPosition());
			gamesprite.attack.RunAnimation(gamesprite);
			if(gamesprite.attack.Done() == true){
				gamesprite.attack.ResetAnimation();

			}
			return;
		}
		if(invisible>0 && gamesprite.isVisible == true){
			gamesprite.isVisible = false;
		}else if(invisible<=0 && gamesprite.isVisible == false){
			gamesprite.isVisible = true;
		}

		if(waterLevel==1){
			if(gamesprite.GetTopWipe()!=0.65f){
				gamesprite.SetTopWipe(0.65f);
			}
		}else if(waterLevel>1){
			if(gamesprite.GetTopWipe()>0){
				gamesprite.SetTopWipe(0);
				Debug.Log("water level 2");

			}
		}else{
			if(gamesprite.GetTopWipe()!=1){
				gamesprite.SetTopWipe(1);
				Debug.Log("water level 0");
			}
		}

		// Example: with invulnerability and bonus armor active, the cooldown drops 1.5 per second,
		// so a cooldown of 2.0 runs out after about 1.33 seconds.
		if(specialFXcooldown > 0){
			specialFXcooldown -= Time.deltaTime/2;
			if(invulnerableFrames > 0){
				specialFXcooldown -= Time.deltaTime/2;
			}
			if(bonusArmor > 0){
				specialFXcooldown -= Time.deltaTime/2;
			}
			if(bonusAttack > 0){
				specialFXcooldown -= Time.deltaTime/2;
			}
			if(specialFXcooldown <= 0){

				if(invulnerableFrames > 0 || bonusAttack > 0 || bonusArmor > 0){
					FXObject fx = new FXObject();
					fx.CallOUtlineSparkle();
					fx.x = UnityEngine.Random.Range(-gamesprite.width/2,gamesprite.width/2);
					fx.y = UnityEngine.Random.Range(-gamesprite.height/2,gamesprite.height/2);
					gamesprite.AddChild(fx);
					specialFXcooldown = UnityEngine.Random.Range(1.1f,2.5f);
					SpecialFX.runSpecialEffect(fx);
				}
				// The confusion skull resets the cooldown only if the status sparkle above has not
				// already reset it.
				if(confused>0){
					FXObject fx = new FXObject();
					fx.CallOUtlineSkullSparkle();
					fx.x = UnityEngine.Random.Range(-gamesprite.width/2,gamesprite.width/2);
					fx.y = UnityEngine.Random.Range(-gamesprite.height/2,gamesprite.height/2);
					gamesprite.AddChild(fx);
					if(specialFXcooldown <= 0){
						specialFXcooldown = UnityEngine.Random.Range(1.1f,2.5f);
					}
					SpecialFX.runSpecialEffect(fx);
				}


			}
		}else{
			// When the cooldown is idle but a status is active, 0.1 is set so the first sparkle
			// comes almost at once.
			if(invulnerableFrames>0 || bonusArmor > 0 || bonusAttack > 0 || confused > 0){
				specialFXcooldown = 0.1f;
			}
		}

		// Reset each frame to the sprite's position, because the attack lunge below writes its
		// next point into this vector.
		gamesprite.miscVector = gamesprite.GetPosition();

		// The win pose has top priority and is only entered once; after that, this branch leaves
		// the sprite untouched.
		if(GameManager.win != null){
			if(currentANimation!=7){
				if(GetAttackSprite() != null){
					weapon.GetWeapon().attackSprite.Hide();
				}
				currentANimation = 7;
				gamesprite.SetElement(gamesprite.hold);
			}
		}
		else if(dead == true){
			if(currentANimation != 6){
				if(GetAttackSprite() != null){
					weapon.GetWeapon().attackSprite.Hide();
				}
				currentANimation = 6;
				SetGamespriteToOrigin();
			}
			// The death animation runs every frame, and the return skips movement and attack
			// handling.
			gamesprite.dead.RunAnimation(gamesprite);
			return;
		}else if(holdAnimation){
			return;
		}else if(animateprepframe==2){
			// Runs the idle animation three times in one call while animateprepframe is 2.
			gamesprite.idle.RunAnimation(gamesprite);
			gamesprite.idle.RunAnimation(gamesprite);
			gamesprite.idle.RunAnimation(gamesprite);
			return;
		}else if(pickup==true){
			// Pickup resets its animation only on entry and clears the flag when done, so the next
			// frame falls through to the later states.
			if(currentANimation!=5){
				if(GetAttackSprite() != null){
					weapon.GetWeapon().attackSprite.Hide();
				}
				currentANimation = 5;
				gamesprite.pickup.ResetAnimation();
			}
			gamesprite.pickup.RunAnimation(gamesprite);
			if(gamesprite.pickup.Done()){
				pickup = false;
			}
		}
		else if(goalPosition != GetPosition() || idleJump > 0){

			// The jump animation is reset only on entering the state; JumpSprite then picks the
			// frame from the remaining distance.
			if(currentANimation != 3){
				if(GetAttackSprite() != null){
					weapon.GetWeapon().attackSprite.Hide();
				}
				gamesprite.jump.ResetAnimation();
				gamesprite.currentAnimation = gamesprite.jump;
			}
			JumpSprite();
			currentANimation = 3;

		}else if(this.attackPosition != null){
			if(specialCounter >0){
				specialCounter -= Time.deltaTime;
				if( specialCounter <= 0){
					specialCounter = UnityEngine.Random.Range(0.1f,0.5f);
					FXObject fx = new FXObject();
					fx.CallOUtlineSparkle();
					gamesprite.AddChild(fx);
					fx.x += UnityEngine.Random.Range(-gamesprite.width/2,gamesprite.width/2);
					fx.y += UnityEngine.Random.Range(-gamesprite.height/2,gamesprite.height/2);
					SpecialFX.runSpecialEffect(fx);
				}

			}



			// Read before RunAnimation, so that the step into frame 1 can be detected exactly once
			// per swing.
			int oldindex = gamesprite.attack.GetCurrentIndex();
			if(currentANimation != 4){
				if(weapon.special == true){
					specialCounter = 0.01f;
				}
				if(weapon.GetWeapon().attackSprite != null){
					weapon.GetWeapon().attackSprite.isVisible = true;
					// Re-parents the attack sprite only when it is not already a child of the game
					// sprite.
					if(weapon.GetWeapon().attackSprite.container != gamesprite){
						gamesprite.AddChild(weapon.GetWeapon().attackSprite);

					}
				}
				currentANimation = 4;
				gamesprite.attack.ForceAnimateAtIndex(gamesprite,0);
			}

			// The lunge target is halfway between the sprite origin and the target, snapped to the
			// dominant axis. A target 20 right and 6 down gives (10, 3); since 10 > 3, the y is
			// reset, so the lunge is purely horizontal. Equal pushes keep the diagonal.
			Vector2 OTL = OtherToLocal(TileManager.GetActiveContainer(),attackPosition.GetPosition());
			Vector2 center = IntermediatePoint(gamesprite.orign,OTL,0.5f);
			float xPush = Mathf.Abs(center.x - (float)gamesprite.orign.x);
			float yPush = Mathf.Abs(center.y - (float)gamesprite.orign.y);

			if(xPush>yPush){
				center.y = (float)gamesprite.orign.y;
			}else if(yPush> xPush){
				center.x = (float)gamesprite.orign.x;
			}


			gamesprite.attack.RunAnimation(gamesprite);


			// Mirrors the sprite toward the target; an equal x keeps the current orientation.
			if(attackPosition.x > x){


				if(gamesprite.scaleX != 1){
					gamesprite.scaleX = 1;
				}
			}else if(attackPosition.x < x){
				if(gamesprite.scaleX != -1){
					gamesprite.scaleX = -1;
				}
			}
				int newIndex = gamesprite.attack.GetCurrentIndex();
				// On entering frame 1, the shot, screen shake and small explosion fire once. While
				// the sprite is within 13.5 pixels of its origin, it steps toward the lunge
				// center. Each axis is clamped so that the step cannot pass the center.
				if(newIndex == 1){

					if(oldindex!=1){
						if(weapon.GetWeapon().attackSprite != null && weapon.GetWeapon().attackSprite.showShot == true  && weapon.GetWeapon().attackSprite.shot == null){
							weapon.GetWeapon().attackSprite.SetShot(this.GetPosition(),attackPosition.GetPosition());
						}
						float powerOfShot =weapon.GetWeapon().power;
						SpecialFX.ShakeObject(TileManager.GetActiveContainer().container, powerOfShot);

						FXObject smallExplode = new FXObject();
						smallExplode.CallSmallExplode();
						if(UnityEngine.Random.Range(0,100)<50){
							smallExplode.scaleX = -1;
						}
						if(UnityEngine.Random.Range(0,100)<50){
							smallExplode.scaleY = -1;
						}
						smallExplode.x += UnityEngine.Random.Range(-2,2+1);
						smallExplode.y += UnityEngine.Random.Range(-2,2+1);

						if(enemySprite != null){
							enemySprite.AddChild(smallExplode);
						}

						TileManager.GetActiveContainer().AddChild(smallExplode);
						SpecialFX.runSpecialEffect(smallExplode);
						smallExplode.sortZ = 9;
					}
					if(Vector2.Distance(gamesprite.GetPosition(),gamesprite.orign) < 13.5f){
						Vector2 os = CRMover.GetPointStraightLineBetweenTwoPoints(gamesprite.GetPosition(),center,120);
						Vector2 fixedpoint = gamesprite.GetPosition();
						gamesprite.miscVector.x = Mathf.Floor(os.x);
						gamesprite.miscVector.y = Mathf.Floor(os.y);
						Vector2 newPoint = gamesprite.miscVector;

						if(fixedpoint.x <center.x && newPoint.x >center.x ){
							newPoint.x = center.x;
						}else if(fixedpoint.x > center.x && newPoint.x < center.x ){
							newPoint.x = center.x;
						}

						if(fixedpoint.y <center.y && newPoint.y >center.y ){
							newPoint.y = center.y;
						}else if(fixedpoint.y > center.y && newPoint.y < center.y ){
							newPoint.y = center.y;
						}


						gamesprite.miscVector = newPoint;
						gamesprite.SetPosition(gamesprite.miscVector);
					}
				}
				else if(newIndex>gamesprite.attack.NumFrames()-2){
					// The sprite steps back toward its origin. Once it is within 1.5 pixels, the
					// attack ends: the target is cleared, the sprite snaps home, the animation
					// resets and the weapon sprite hides.
					if(Vector2.Distance(gamesprite.GetPosition(),gamesprite.orign)>1.5f){
						Vector2 os = CRMover.GetPointStraightLineBetweenTwoPoints(gamesprite.GetPosition(),gamesprite.orign,120);
						float xxx = Mathf.Floor(os.x);
						float yyy = Mathf.Floor(os.y);
						gamesprite.miscVector.x = xxx;
						gamesprite.miscVector.y = yyy;
						Vector2 newPoint = gamesprite.miscVector;

						Vector2 fixedpoint = gamesprite.GetPosition();

						if(fixedpoint.x <center.x && newPoint.x >center.x ){
							newPoint.x = center.x;
						}else if(fixedpoint.x > center.x && newPoint.x < center.x ){
							newPoint.x = center.x;
						}

						if(fixedpoint.y <center.y && newPoint.y >center.y ){
							newPoint.y = center.y;
						}else if(fixedpoint.y > center.y && newPoint.y < center.y ){
							newPoint.y = center.y;
						}

						gamesprite.miscVector = newPoint;
						gamesprite.SetPosition(gamesprite.miscVector);
					}else{
						attackPosition = null;
						SetGamespriteToOrigin();
						gamesprite.attack.ResetAnimation();
						if(weapon.GetWeapon().attackSprite != null){
							weapon.GetWeapon().attackSprite.Hide();
						}
					}
				}
				if(weapon.GetWeapon().attackSprite != null){
					if(weapon.GetWeapon().attackSprite.isVisible == true){

						// The weapon sprite shows the frame matching the attack index, so the two
						// stay in step.
						weapon.GetWeapon().attackSprite.Show(newIndex);
					}
				}

				return;

		}else{
			// With showStand set, the static stand frame replaces idle.
			if(showStand){
				SetStand();
				return;
			}
			if(currentANimation!=2){
				if(GetAttackSprite() != null){
					weapon.GetWeapon().attackSprite.Hide();
				}
				SetGamespriteToOrigin();
			}
			currentANimation = 2;

			if(gamesprite.idle != null){
				gamesprite.currentAnimation = gamesprite.idle;
				gamesprite.idle.RunAnimation(gamesprite);
			}
		}

	} //end animate
	public void SetGamespriteToOrigin(){
		gamesprite.SetPosition(gamesprite.orign);
	}
	/// <summary>
	/// Records the sprite's current position as orign, which every snap-back, jump arc and lunge is
	/// measured from; the sprite should be positioned before this call.
	/// </summary>
	public void SetupAnimations(string stand,string idle,int idleFrames,string attack,int attackFrames,string jump,int jumpframes, string pickup, int pickupframes){
		gamesprite.SetStand(stand);
		gamesprite.SetIdle(idle,idleFrames);
		gamesprite.Setattack(attack,attackFrames);
		gamesprite.SetJump(jump,jumpframes);
		gamesprite.SetPickup(pickup,pickupframes);
		gamesprite.orign = gamesprite.GetPosition();
	}
	public void SetDeadAnim(string str,int frames){
		gamesprite.SetDead(str, frames);
	}
	public void SetHold(string str){
		gamesprite.SetHold(str);
	}
	public void SetDialoguePath(string str){
		dialogueString = str;
	}
	public string GetDialoguePath(){
		return dialogueString;
	}
	/// <summary>
	/// The box is centered horizontally, with its top a full height above the tracked point. A
	/// sprite of 16 by 16 at (50, 40) gives Rect(42, 24, 16, 16). Without a container, the object's
	/// own BoundingBox is returned.
	/// </summary>
	public Rect GetGamespriteBoundingBox(){
		if(container!=null){
			Vector2 trackedPosition = container.OtherToLocal(this,gamesprite.GetPosition());
			return new Rect(trackedPosition.x-gamesprite.width/2, trackedPosition.y-gamesprite.height/2-gamesprite.height/2,
				gamesprite.width, gamesprite.height);
		}
		return BoundingBox();
	}
	public void HandlePath(CRMap map){

	}
	public void SetBase(string str){
		SetSprite(str);
	}
	public CRAnimation GetCurrentAnimation(){
		return gamesprite.currentAnimation;
	}
	public CRObject GetGameSprite(){
		return gamesprite;
	}
	/// <summary>
	/// Creates the sprite on the first call and reuses it afterwards; sortZ 3 sets its draw order
	/// among the actor's children.
	/// </summary>
	public void SetGameSprite(string str){
		if(gamesprite==null){gamesprite = new GameSprite();}
		gamesprite.sortZ = 3;
		gamesprite.SetSprite(str);
		AddChild(gamesprite);

	}








}
