/*
 * Builds traps, AI settings, actors, items, weapons and armor from string keys by comparing the
 * key against fixed literals and filling in a fresh object. GetActorByString is the main entry
 * point. It calls GetAIByString for behaviour flags and GetItemByString for the held weapon and
 * the loot. GetItemByString in turn calls GetWeaponByString or GetArmorByString. Loot is chosen by
 * GetRandomLoot, which rebuilds a weighted key pool on each call and, like the loot upgrade roll,
 * reads GameManager.currentLevel. An unknown key gives back a default object, except for
 * GetTrapByString, which returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds only static factory methods and one static field; none of the shown code uses the FNode
/// base or any instance member.
/// </summary>
public class CRMasterGenerator : FNode
{

	/// <summary>
	/// Rebuilt from scratch on every GetRandomLoot call, so it only ever holds the most recently
	/// built pool, and no other shown method reads it.
	/// </summary>
	private static List<string> masterLoot;

	/// <summary>
	/// Returns null for any key other than the two handled below, so callers must check the result.
	/// The two tests are separate ifs rather than an else-if chain, but because the keys differ, at
	/// most one of them can match.
	/// </summary>
	public static Trap GetTrapByString(string str)
	{
		Trap trap = null;
		
		if (str == "trap_spikes") {
			// Spikes get two frame names. Fire passes null for the second one and builds its own
			// looping CRAnimation instead.
			trap = new Trap ("trap_spikes0", "trap_spikes1", 2,1);
			trap.name = "SPIKES"; 
			
		}

		if (str == "trap_fire") {
			trap = new Trap ("trap_fire1", null, 1,1);
			trap.noHurtOnFire = true;
			// The secondary animation is stored as a single comma-separated string of a sprite
			// name and two numbers, exactly as written here.
			trap.secondaryAnim = "fx_fire_tiny,6,2";
			trap.anim = new CRAnimation ();
			trap.anim.SetupAnimation ("trap_fire", 6, true);


			trap.name = "FIRE"; 

			// Fire is the only trap that starts active, with its round counter set to 5; spikes
			// keep whatever the Trap constructor gives.
			trap.activeRounds = 5;
			trap.active = true;
		}

		return trap;
	}

	/// <summary>
	/// Always returns a new AI, even for an unknown key; in that case no flag is set. The ifs are
	/// independent, but since the keys differ, at most one flag is turned on per call.
	/// </summary>
	public static AI GetAIByString(string str)
	{

		AI ai = new AI ();

		if (str == "ai_chase") { 
			ai.chase = true;
		}

		if (str == "ai_updown") { 
			ai.upDown = true;
			// Only the up-down and square modes start with an empty points list; every other mode
			// leaves points as the AI constructor left it.
			ai.points = new List<int[]> ();
		}

		if (str == "ai_square") { 
			ai.square = true;
			ai.points = new List<int[]> ();
		}

		if (str == "ai_zombie") { 
			ai.zombieAI = true;
		}

		if (str == "ai_ghost") { 
			ai.chaseWhenNotviewed = true;
		}

		if (str == "ai_roll") { 
			ai.roll = true;
		}

		if (str == "ai_jump") { 
			ai.jump = true;
		}

		if (str == "ai_clone") { 
			ai.clone = true;
		}

		return ai;
	}

	/// <summary>
	/// Each known key sets the AI, a display name from TextStrings, a weapon item, matching HP and
	/// HPOG, team, movement costs, sprites, animations and usually a loot list. An unknown key
	/// returns a bare CRActor with only spawnstring set. The axolotl test is a standalone if, and
	/// the rest form one else-if chain starting at beetle; because keys differ, the result is the
	/// same.
	/// </summary>
	public static CRActor GetActorByString(string str)
	{

		CRActor actor = new CRActor ();

		if (str == "actor_axolotl") {
			
			// Axolotl is the only actor given square movement, which comes with an empty points
			// list from GetAIByString.
			actor.ai = GetAIByString ("ai_square");

			actor.name = TextStrings.GetTextByInt(26);
			// SetWeapon receives a freshly built item whose Weapon is also new, so later changes
			// to this actor's weapon (as in the big spider and ghost branches) never touch another
			// actor's bite.
			actor.SetWeapon (GetItemByString ("item_bite"));
			actor.sortZ = 5f;
			actor.HP = 2;
			actor.HPOG = 2;
			actor.team = 1;
			actor.movementCost = 1;
			actor.movementCostOG = 1;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_axolotl_stand");
			// Offsets the game sprite vertically from its half height and the actor's half height,
			// plus 2. For example, a sprite 24 high on an actor 16 high gives 12 - 8 + 2 = 6.
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f; 

			// The arguments are the stand sprite, followed by four animation names, each with a
			// number after it. Every actor branch repeats this layout with its own sprite prefix.
			actor.SetupAnimations ("actor_axolotl_stand", "actor_axolotl_idle", 6, "actor_axolotl_attack", 6, "actor_axolotl_jump", 4, "actor_axolotl_jump",6);
			actor.loot = new List<Item> ();

			// The integer Random.Range excludes its upper bound, so the roll is 0 to 99 and values
			// below 5 give a 5% chance of random loot. In the other 95% of cases the drop is a
			// cacao item. Since GetRandomLoot itself returns cacao 64 times out of 110 below level
			// 4, the total cacao chance is about 0.95 + 0.05 × 0.58 ≈ 98%.
			Item aLoot = null;
			if (UnityEngine.Random.Range(0,100) < 5) {
				aLoot = GetItemByString (GetRandomLoot());
				// The weapon upgrade is only possible after level 13. The null check skips loot
				// that carries no weapon, such as money, potions or armor.
				if(GameManager.currentLevel > 13){
					if(aLoot.GetWeapon() != null){
						// Values 93 to 99 pass, so 7 out of 100 weapon drops are set on fire.
						// Combined with the 5% random loot roll, this is a small fraction of all
						// drops.
						if(UnityEngine.Random.Range(0,100) > 92){
							aLoot.GetWeapon().onFire = true;

						}
					}
				}
			} else {
				aLoot = GetItemByString ("item_cacao");
			}

			actor.loot.Add (aLoot);

		}

		if (str == "actor_beetle") {
			

			// The beetle is the only actor with jump AI and the only one that sets spawnRules,
			// here to 3.
			actor.ai = GetAIByString ("ai_jump");

			actor.name = TextStrings.GetTextByInt(27);
			actor.SetWeapon (GetItemByString ("item_bite"));
			actor.sortZ = 5f;
			actor.HP = 1;
			actor.HPOG = 1;
			actor.team = 1;
			actor.spawnRules = 3;
			actor.movementCost = 1;
			actor.movementCostOG = 1;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_beetle_stand");
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f; 

			actor.SetupAnimations ("actor_beetle_stand", "actor_beetle_idle", 6, "actor_beetle_attack", 6, "actor_beetle_jump", 4, "actor_beetle_jump",6);
			actor.loot = new List<Item> ();

			Item aLoot = null;
			UnityEngine.Random.Range(0,100);
			// Beetle loot is always a cacao item; the random loot table is never consulted for
			// this actor.
			aLoot = GetItemByString ("item_cacao");

			actor.loot.Add (aLoot);

		} else  if (str == "actor_spider") {

			actor.ai = GetAIByString ("ai_updown");

			actor.name = TextStrings.GetTextByInt(28);
			actor.SetWeapon (GetItemByString ("item_bite"));
			actor.sortZ = 5f;
			actor.HP = 1;
			actor.HPOG = 1;
			actor.team = 1;
			actor.movementCost = 1;
			actor.movementCostOG = 1;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_spider_stand");
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f; 

			actor.SetupAnimations ("actor_spider_stand", "actor_spider_idle", 6, "actor_spider_attack", 6, "actor_spider_jump", 4, "actor_spider_jump",6);
			actor.loot = new List<Item> ();

			Item aLoot = null;
			if (UnityEngine.Random.Range(0,100) < 5) {
				aLoot = GetItemByString (GetRandomLoot());
				if(GameManager.currentLevel > 13){
					if(aLoot.GetWeapon() != null){
						if(UnityEngine.Random.Range(0,100) > 92){
							aLoot.GetWeapon().onFire = true;

						}
					}
				}
			} else {
				aLoot = GetItemByString ("item_cacao");
			}

			actor.loot.Add (aLoot);

		} else if (str == "actor_bigspider") {

			// The big spider reuses the spider stand sprite but its own spider2 animations, and
			// its name joins two text entries with a space.
			actor.ai = GetAIByString ("ai_chase");

			actor.name = TextStrings.GetTextByInt(29)+" "+TextStrings.GetTextByInt(28);
			actor.SetWeapon (GetItemByString ("item_bite"));
			// Zero power and sticky are set on this actor's own new bite weapon, so ordinary bite
			// items keep power 1.
			actor.GetWeapon().GetWeapon ().power = 0;
			actor.GetWeapon().GetWeapon ().sticky = true;
			actor.sortZ = 5f;
			actor.HP = 4;
			actor.HPOG = 4;
			actor.team = 1;
			actor.movementCost = 1;
			actor.movementCostOG = 1;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_spider_stand");
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f; 

			actor.SetupAnimations ("actor_spider_stand", "actor_spider2_idle", 6, "actor_spider2_attack", 6, "actor_spider2_jump", 4, "actor_spider2_jump",6);
			actor.loot = new List<Item> ();

			Item aLoot = null;
			if (UnityEngine.Random.Range(0,100) < 5) {
				aLoot = GetItemByString (GetRandomLoot());
				if(GameManager.currentLevel > 13){
					if(aLoot.GetWeapon() != null){
						if(UnityEngine.Random.Range(0,100) > 92){
							aLoot.GetWeapon().onFire = true;

						}
					}
				}
			} else {
				aLoot = GetItemByString ("item_cacao");
			}

			actor.loot.Add (aLoot);

		} else if (str == "actor_skeleton") {

			actor.ai = GetAIByString ("ai_chase");

			actor.name = TextStrings.GetTextByInt(30);
			actor.SetWeapon (GetItemByString ("item_bop"));
			actor.sortZ = 5f;
			actor.HP = 3;
			actor.HPOG = 3;
			actor.team = 1;
			// The starting movement cost is random from 0 to 3 inclusive, while the stored
			// original value is fixed at 3. Each skeleton variant and the wizard use this same
			// pattern.
			actor.movementCost = UnityEngine.Random.Range(0,4);
			actor.movementCostOG = 3;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_skeleton_stand");
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f;
			actor.SetupAnimations ("actor_skeleton_stand", "actor_skeleton_idle", 6, "actor_skeleton_attack", 6, "actor_skeleton_jump", 4, "actor_skeleton_jump", 6);
			actor.loot = new List<Item> ();

			Item aLoot = null;
			if (UnityEngine.Random.Range(0,100) < 5) {
				aLoot = GetItemByString (GetRandomLoot());
				if(GameManager.currentLevel > 13){
					if(aLoot.GetWeapon() != null){
						if(UnityEngine.Random.Range(0,100) > 92){
							aLoot.GetWeapon().onFire = true;

						}
					}
				}
			} else {
				aLoot = GetItemByString ("item_cacao");
			}

			actor.loot.Add (aLoot);

		} else if (str == "actor_bowskeleton") {

			actor.ai = GetAIByString ("ai_chase");

			actor.name = TextStrings.GetTextByInt(31)+" "+TextStrings.GetTextByInt(30);
			actor.SetWeapon (GetItemByString ("item_sling"));
			// The bow skeleton hides its sling's attack sprite by setting its alpha to 0, just as
			// the wizard does below.
			actor.GetWeapon ().GetWeapon ().attackSprite.SetBaseAlpha (0f);
			actor.sortZ = 5f;
			actor.HP = 2;
			actor.HPOG = 2;
			actor.team = 1;
			actor.movementCost = UnityEngine.Random.Range(0,4);
			actor.movementCostOG = 3;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_skeleton_stand");
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f;
			actor.SetupAnimations ("actor_skeleton_stand", "actor_bowskeleton_idle", 6, "actor_bowarcher_attack", 6, "actor_bowskeleton_jump", 4, "actor_bowskeleton_jump", 6);
			actor.loot = new List<Item> ();

			Item aLoot = null;
			if (UnityEngine.Random.Range(0,100) < 5) {
				aLoot = GetItemByString (GetRandomLoot());
				if(GameManager.currentLevel > 13){
					if(aLoot.GetWeapon() != null){
						if(UnityEngine.Random.Range(0,100) > 92){
							aLoot.GetWeapon().onFire = true;

						}
					}
				}
			} else {
				aLoot = GetItemByString ("item_cacao");
			}

			actor.loot.Add (aLoot);

		} else if (str == "actor_wizard") {

			actor.ai = GetAIByString ("ai_chase");

			actor.name = TextStrings.GetTextByInt(32)+" "+TextStrings.GetTextByInt(30);
			actor.SetWeapon (GetItemByString ("item_magic"));
			actor.GetWeapon ().GetWeapon ().attackSprite.SetBaseAlpha (0f);
			actor.sortZ = 5f;
			actor.HP = 1;
			actor.HPOG = 1;
			actor.team = 1;
			actor.movementCost = UnityEngine.Random.Range(0,4);
			actor.movementCostOG = 3;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_wizard_stand");
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f;
			actor.SetupAnimations ("actor_wizard_stand", "actor_wizard_idle", 6, "actor_wizard_attack", 6, "actor_wizard_jump", 4, "actor_wizard_jump", 6);
			actor.loot = new List<Item> ();

			Item aLoot = null;
			if (UnityEngine.Random.Range(0,100) < 5) {
				aLoot = GetItemByString (GetRandomLoot());
				if(GameManager.currentLevel > 13){
					if(aLoot.GetWeapon() != null){
						if(UnityEngine.Random.Range(0,100) > 92){
							aLoot.GetWeapon().onFire = true;

						}
					}
				}
			} else {
				aLoot = GetItemByString ("item_cacao");
			}

			actor.loot.Add (aLoot);

		} else if (str == "actor_armskeleton") {

			actor.ai = GetAIByString ("ai_chase");

			actor.name = TextStrings.GetTextByInt(33)+" "+TextStrings.GetTextByInt(30);
			actor.SetWeapon (GetItemByString ("item_bop"));
			actor.sortZ = 5f;
			actor.HP = 1;
			actor.HPOG = 1;
			actor.team = 1;
			actor.movementCost = UnityEngine.Random.Range(0,4);
			actor.movementCostOG = 3;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_skeleton_stand");
			// The swap value is a key that this same method accepts, naming the plain skeleton
			// branch.
			actor.swapNPC = "actor_skeleton";
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f;
			actor.SetupAnimations ("actor_skeleton_stand", "actor_armskeleton_idle", 6, "actor_armskeleton_attack", 6, "actor_armskeleton_jump", 4, "actor_armskeleton_jump",6);
			actor.loot = new List<Item> ();

			Item aLoot = null;
			if (UnityEngine.Random.Range(0,100) < 5) {
				aLoot = GetItemByString (GetRandomLoot());
				if(GameManager.currentLevel > 13){
					if(aLoot.GetWeapon() != null){
						if(UnityEngine.Random.Range(0,100) > 92){
							aLoot.GetWeapon().onFire = true;

						}
					}
				}
			} else {
				aLoot = GetItemByString ("item_cacao");
			}
			actor.loot.Add (aLoot);

		} else if (str == "actor_bat") {
			
			// Bats and ghosts are the only actors marked noWater, and the bat is the only one that
			// sets animateprepframe.
			actor.noWater = true;
			actor.ai = GetAIByString ("ai_chase");

			actor.name = TextStrings.GetTextByInt(34);
			actor.animateprepframe = 1;
			actor.SetWeapon (GetItemByString ("item_bite"));
			actor.sortZ = 5f;
			actor.HP = 1;
			actor.HPOG = 1;
			actor.team = 1;
			// Bats use a smaller range than skeletons: the random start is 0 to 2 and the original
			// is fixed at 2.
			actor.movementCost = UnityEngine.Random.Range(0,3);
			actor.movementCostOG = 2;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_bat_stand");
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f;
			actor.SetupAnimations ("actor_bat_stand", "actor_bat_idle", 6, "actor_bat_attack", 6, "actor_bat_jump", 6, "actor_bat_jump", 6);
			actor.loot = new List<Item> ();

			Item aLoot = null;
			if (UnityEngine.Random.Range(0,100) < 5) {
				aLoot = GetItemByString (GetRandomLoot());
				if(GameManager.currentLevel > 13){
					if(aLoot.GetWeapon() != null){
						if(UnityEngine.Random.Range(0,100) > 92){
							aLoot.GetWeapon().onFire = true;

						}
					}
				}
			} else {
				aLoot = GetItemByString ("item_cacao");
			}

			actor.loot.Add (aLoot);

		} else if (str == "actor_ghost") {
			
			actor.noWater = true;
			actor.ai = GetAIByString ("ai_ghost");

			actor.name = TextStrings.GetTextByInt(35);
			actor.SetWeapon (GetItemByString ("item_bite"));
			// The ghost's bite is raised to power 2 on its own weapon instance. Its light source
			// power is set to 0, while the shopkeeper's is set to 4.
			actor.GetWeapon().GetWeapon ().power = 2;
			actor.sortZ = 5f;
			actor.HP = 3;
			actor.HPOG = 3;
			actor.lightsource.power = 0;
			actor.team = 1;
			actor.movementCost = 2;
			actor.movementCostOG = 2;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_ghost_stand");
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f; 
			actor.SetupAnimations ("actor_ghost_stand", "actor_ghost_idle", 6, "actor_ghost_attack", 6, "actor_ghost_jump", 4, "actor_ghost_jump",6);
			actor.loot = new List<Item> ();

			Item aLoot = null;
			if (UnityEngine.Random.Range(0,100) < 5) {
				aLoot = GetItemByString (GetRandomLoot());
				if(GameManager.currentLevel > 13){
					if(aLoot.GetWeapon() != null){
						if(UnityEngine.Random.Range(0,100) > 92){
							aLoot.GetWeapon().onFire = true;

						}
					}
				}
			} else {
				aLoot = GetItemByString ("item_cacao");
			}

			actor.loot.Add (aLoot);

		} else if (str == "actor_snake") {

			// Snakes get the zombie AI flag and dogs get the roll flag. Apart from these, their
			// stats match the axolotl, though the dog uses xolo sprites.
			actor.ai = GetAIByString ("ai_zombie");

			actor.name = TextStrings.GetTextByInt(36);
			actor.SetWeapon (GetItemByString ("item_bite"));
			actor.sortZ = 5f;
			actor.HP = 2;
			actor.HPOG = 2;
			actor.team = 1;
			actor.movementCost = 1;
			actor.movementCostOG = 1;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_snake_stand");
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f; 
			actor.SetupAnimations ("actor_snake_stand", "actor_snake_idle", 6, "actor_snake_attack", 6, "actor_snake_jump", 4, "actor_snake_jump",6);
			actor.loot = new List<Item> ();

			Item aLoot = null;
			if (UnityEngine.Random.Range(0,100) < 5) {
				aLoot = GetItemByString (GetRandomLoot());
				if(GameManager.currentLevel > 13){
					if(aLoot.GetWeapon() != null){
						if(UnityEngine.Random.Range(0,100) > 92){
							aLoot.GetWeapon().onFire = true;

						}
					}
				}
			} else {
				aLoot = GetItemByString ("item_cacao");
			}

			actor.loot.Add (aLoot);

		} else if (str == "actor_dog") {

			actor.ai = GetAIByString ("ai_roll");

			actor.name = TextStrings.GetTextByInt(37);
			actor.SetWeapon (GetItemByString ("item_bite"));
			actor.sortZ = 5f;
			actor.HP = 2;
			actor.HPOG = 2;
			actor.team = 1;
			actor.movementCost = 1;
			actor.movementCostOG = 1;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_xolo_stand");
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f; 
			actor.SetupAnimations ("actor_xolo_stand", "actor_xolo_idle", 6, "actor_xolo_attack", 6, "actor_xolo_jump", 4, "actor_xolo_jump",6);
			actor.loot = new List<Item> ();

			Item aLoot = null;
			if (UnityEngine.Random.Range(0,100) < 5) {
				aLoot = GetItemByString (GetRandomLoot());
				if(GameManager.currentLevel > 13){
					if(aLoot.GetWeapon() != null){
						if(UnityEngine.Random.Range(0,100) > 92){
							aLoot.GetWeapon().onFire = true;

						}
					}
				}
			} else {
				aLoot = GetItemByString ("item_cacao");
			}

			actor.loot.Add (aLoot);

		} else if (str == "actor_shopkeep") {

			// The shopkeeper uses a literal name rather than a TextStrings entry. It sets no AI,
			// HP, movement costs or loot list, and shares team 0 with the player.
			Debug.Log ("spawn time");

			actor.SetWeapon (GetItemByString ("item_knife"));
			actor.name = "Shopkeeper";
			actor.team = 0;
			actor.lightsource.power = 4;
			actor.sortZ = 5f;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_player_stand");
			actor.shopKeeper = true;
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f; 
			// Here the fifth animation name is a pickup animation rather than a repeated jump
			// animation, as it is for the player.
			actor.SetupAnimations ("actor_player_stand", "actor_shopkeeper_idle", 6, "actor_shopkeeper_attack", 6, "actor_shopkeeper_jump", 4, "actor_shopkeeper_pickup",4);
		} else if (str == "actor_clone") {

			// The clone is the only enemy carrying a sword item, and it pairs that with the clone
			// AI flag.
			actor.ai = GetAIByString ("ai_clone");

			actor.name = TextStrings.GetTextByInt(38);
			actor.SetWeapon (GetItemByString ("item_sword"));
			actor.sortZ = 5f;
			actor.HP = 3;
			actor.HPOG = 3;
			actor.team = 1;
			actor.movementCost = 1;
			actor.movementCostOG = 1;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_clone_idle1");
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f; 
			actor.SetupAnimations ("actor_clone_idle1", "actor_clone_idle", 6, "actor_clone_attack", 6, "actor_clone_jump", 4, "actor_clone_jump",6);
			actor.loot = new List<Item> ();

			Item aLoot = null;
			if (UnityEngine.Random.Range(0,100) < 5) {
				aLoot = GetItemByString (GetRandomLoot());
				if(GameManager.currentLevel > 13){
					if(aLoot.GetWeapon() != null){
						if(UnityEngine.Random.Range(0,100) > 92){
							aLoot.GetWeapon().onFire = true;

						}
					}
				}
			} else {
				aLoot = GetItemByString ("item_cacao");
			}

			actor.loot.Add (aLoot);

		} else if (str == "actor_player") {
			
			actor.SetWeapon (GetItemByString ("item_knife"));
			actor.team = 0;
			actor.sortZ = 5f;

			actor.SetBase ("tileset_1");

			actor.SetBaseAlpha (0f);
			actor.SetGameSprite ("actor_player_stand");
			actor.GetGameSprite ().y = (actor.GetGameSprite ().height / 2f) - (actor.height/2f)+2f; 
			actor.SetupAnimations ("actor_player_stand", "actor_player_idle", 6, "actor_player_attack", 6, "actor_player_jump", 4, "actor_player_pickup",4);
			actor.SetDeadAnim ("actor_player_dead",6);
			actor.SetHold ("actor_player_hold");
		}

		// The key is stored on every actor, including those from unknown keys, so the actor
		// records which key built it.
		actor.spawnstring = str;

		return actor;
	}

	/// <summary>
	/// Rebuilds the weighted pool, then picks one entry uniformly at random. Below level 4 it holds
	/// 110 keys: 64 cacao, 14 white potions and 4 of each of the other eight items. From level 4 it
	/// holds 118 keys: 4 more cacao plus one of each black weapon, so each black item has a 1 in
	/// 118 chance.
	/// </summary>
	public static string GetRandomLoot()
	{
		masterLoot = new List<string> ();

		masterLoot.Add("item_cacao");
		masterLoot.Add("item_knife");
		masterLoot.Add("item_sword");
		masterLoot.Add("item_basicarmor");
		masterLoot.Add("item_potion_white");
		masterLoot.Add("item_potion_grey");
		masterLoot.Add("item_potion_green");
		masterLoot.Add("item_spear");
		masterLoot.Add("item_sling");
		masterLoot.Add("item_shield");

		// Each block of 36 lines like this one adds 31 cacao and 5 white potions, which is what
		// makes cacao the most likely pick.
		masterLoot.Add ("item_potion_white");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_potion_white");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_potion_white");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_potion_white");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_potion_white");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add("item_knife");
		masterLoot.Add("item_sword");
		masterLoot.Add("item_basicarmor");
		masterLoot.Add("item_potion_white");
		masterLoot.Add("item_potion_grey");
		masterLoot.Add("item_potion_green");
		masterLoot.Add("item_spear");
		masterLoot.Add("item_sling");
		masterLoot.Add("item_shield");

		// The second half repeats the first half entry for entry, so it doubles every count
		// without changing any ratio.
		masterLoot.Add("item_cacao");
		masterLoot.Add("item_knife");
		masterLoot.Add("item_sword");
		masterLoot.Add("item_basicarmor");
		masterLoot.Add("item_potion_white");
		masterLoot.Add("item_potion_grey");
		masterLoot.Add("item_potion_green");
		masterLoot.Add("item_spear");
		masterLoot.Add("item_sling");
		masterLoot.Add("item_shield");

		masterLoot.Add ("item_potion_white");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_potion_white");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_potion_white");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_potion_white");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_potion_white");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add ("item_cacao");
		masterLoot.Add("item_knife");
		masterLoot.Add("item_sword");
		masterLoot.Add("item_basicarmor");
		masterLoot.Add("item_potion_white");
		masterLoot.Add("item_potion_grey");
		masterLoot.Add("item_potion_green");
		masterLoot.Add("item_spear");
		masterLoot.Add("item_sling");
		masterLoot.Add("item_shield");

		// Checked at call time, so the same actor key can drop different loot depending on the
		// current level.
		if(GameManager.currentLevel >= 4){
				masterLoot.Add ("item_black_knife");
				masterLoot.Add ("item_black_sword");
				masterLoot.Add ("item_black_spear");
				masterLoot.Add ("item_black_sling");
				masterLoot.Add ("item_cacao");
				masterLoot.Add ("item_cacao");
				masterLoot.Add ("item_cacao");
				masterLoot.Add ("item_cacao");
		}
		// The integer Random.Range excludes its upper bound, so the index runs from 0 to Count - 1
		// and always lands inside the list.
		return masterLoot[UnityEngine.Random.Range(0,masterLoot.Count)];
	}

	/// <summary>
	/// Walks one else-if chain. An unknown key gives an Item with only spawn set. Weapon and armor
	/// items build their Weapon or Armor through the helpers below, so no two items share one.
	/// </summary>
	public static Item GetItemByString(string str)
	{

		Item item = new Item ();

		if (str == "item_cacao") {

			// The amount is 1 to 9, because the upper bound is excluded. For example, a roll of 3
			// gives the name "3 " plus text entry 22 plus "s", while a roll of 1 gets no "s".
			int value = UnityEngine.Random.Range(1,10);
			item.name = value+" "+TextStrings.GetTextByInt(22);
			if(value > 1){
				item.name += "s";
			}
			// Cacao and the key are the only items marked for automatic pickup. Cacao is also
			// money, with value equal to the rolled amount and a cost of 1.
			item.autoPickup = true;
			item.isMoney = true;
			item.value = value;
			item.cost = 1;
			item.SetSprite ("item_cacao");
		} else if (str == "item_bite") {
			item.name = "Bite";
			item.SetWeapon(GetWeaponByString("weapon_bite"));
			item.SetSprite ("item_knife");
			item.cost = 10;
		} else if (str == "item_bop") {
			item.name = "Bop";
			item.SetWeapon(GetWeaponByString("weapon_bop"));
			item.SetSprite ("item_knife");
			item.cost = 15;
		} else if (str == "item_knife") {
			item.name = TextStrings.GetTextByInt(39);
			item.SetWeapon(GetWeaponByString("weapon_knife"));
			item.SetSprite ("item_knife");
			item.cost = 40;
		} else if (str == "item_sword") {
			item.name = TextStrings.GetTextByInt(40);
			item.SetWeapon(GetWeaponByString("weapon_sword"));
			item.SetSprite ("item_macuahuitl");
			item.cost = 65;
		} else if (str == "item_spear") {
			item.name = TextStrings.GetTextByInt(41);
			item.SetWeapon(GetWeaponByString("weapon_spear"));
			item.SetSprite ("item_spear");
			item.cost = 85;
		} else if (str == "item_sling") {
			item.name = TextStrings.GetTextByInt(42);
			item.SetWeapon(GetWeaponByString("weapon_sling"));
			item.SetSprite ("item_sling");
			item.cost = 100;
		} else if (str == "item_magic") {
			item.name = TextStrings.GetTextByInt(38);
			item.SetWeapon(GetWeaponByString("weapon_magic"));
			item.SetSprite ("item_sling");
			item.cost = 200;
		} else if (str == "item_black_knife") {
			// Black weapon names join two text entries with a newline, and each black weapon costs
			// more than its plain version.
			item.name = TextStrings.GetTextByInt(43)+"\n"+TextStrings.GetTextByInt(39);
			item.SetWeapon(GetWeaponByString("weapon_black_knife"));
			item.SetSprite ("item_obsidian_knife");
			item.cost = 60;
		} else if (str == "item_black_sword") {
			item.name = TextStrings.GetTextByInt(43)+"\n"+TextStrings.GetTextByInt(40);
			item.SetWeapon(GetWeaponByString("weapon_black_sword"));
			item.SetSprite ("item_obsidian_macuahuitl");
			item.cost = 130;
		} else if (str == "item_black_spear") {
			item.name = TextStrings.GetTextByInt(43)+"\n"+TextStrings.GetTextByInt(41);
			item.SetWeapon(GetWeaponByString("weapon_black_spear"));
			item.SetSprite ("item_obsidian_spear");
			item.cost = 170;
		} else if (str == "item_black_sling") {
			item.name = TextStrings.GetTextByInt(43)+"\n"+TextStrings.GetTextByInt(42);
			item.SetWeapon(GetWeaponByString("weapon_black_sling"));
			item.SetSprite ("item_obsidian_sling");
			item.cost = 210;
		} else if (str == "item_basicarmor") {
			item.name = TextStrings.GetTextByInt(44);
			item.SetArmor (GetArmorByString("armor_basic"));
			item.SetSprite ("item_armor");
			item.cost = 40;
		} else if (str == "item_shield") {
			item.name = TextStrings.GetTextByInt(45);
			item.SetArmor (GetArmorByString("armor_shield"));
			item.SetSprite ("item_shield");
			item.cost = 90;
		} else if (str == "item_potion_white") {
			item.name = TextStrings.GetTextByInt(47)+"\n"+TextStrings.GetTextByInt(46);
			// The white potion is the only healing potion, with value 2. The grey potion sets
			// invulerableFrames to 5, and the green one sets isRandom.
			item.value = 2;
			item.isPotion = true;
			item.isHeal = true;
			item.cost = 55;
			item.SetSprite ("item_potion_white");
		} else if (str == "item_potion_grey") {
			item.name = TextStrings.GetTextByInt(48)+"\n"+TextStrings.GetTextByInt(46);
			item.isPotion = true;
			item.invulerableFrames = 5;
			item.cost = 75;
			item.SetSprite ("item_potion_hazy");
		} else if (str == "item_potion_green") {
			item.name = TextStrings.GetTextByInt(49)+"\n"+TextStrings.GetTextByInt(46);
			item.isPotion = true;
			item.isRandom = true;
			item.cost = 35;
			item.SetSprite ("item_potion_sludge");
		} else if (str == "item_key") {
			item.name = TextStrings.GetTextByInt(50);
			item.isKey = true;
			item.autoPickup = true;
			item.SetSprite ("item_key");
			// The key and the orb both cost 9999999, and neither appears in the merchant list.
			item.cost = 9999999;
		} else if (str == "item_hpboost") {
			item.name = "+"+TextStrings.GetTextByInt(9);
			item.boostHP = true;
			item.SetSprite ("item_hpboost");
			item.cost = 75;
		} else if(str == "item_atkboost"){
			item.name = "+"+TextStrings.GetTextByInt(10);
			item.boostAttack = true;
			item.SetSprite ("item_attackboost");
			item.cost = 80;
		} else if(str == "item_orb"){
			item.name = TextStrings.GetTextByInt(51)+"\n"+TextStrings.GetTextByInt(52);
			item.isOrb = true;
			item.SetSprite ("item_orb");
			item.cost = 9999999;
		}

		item.spawn = str;

		return item;
	}

	/// <summary>
	/// Returns a new list of 15 keys on each call, so a caller can change its copy without
	/// affecting later calls. Every key here is handled by GetItemByString. Cacao, bite, bop,
	/// magic, key and orb are not included.
	/// </summary>
	public static List<string> GetMerchantItemsList(){
		List<string> itemlist = new List<string> ();
		itemlist.Add ("item_potion_green");
		itemlist.Add ("item_potion_grey");
		itemlist.Add ("item_potion_white");
		itemlist.Add ("item_shield");
		itemlist.Add ("item_basicarmor");
		itemlist.Add ("item_knife");
		itemlist.Add ("item_sword");
		itemlist.Add ("item_spear");
		itemlist.Add ("item_sling");
		itemlist.Add ("item_hpboost");
		itemlist.Add ("item_atkboost");
		itemlist.Add ("item_black_knife");
		itemlist.Add ("item_black_sword");
		itemlist.Add ("item_black_spear");
		itemlist.Add ("item_black_sling");
		return itemlist;
	}

	/// <summary>
	/// Covers plain weapons in one else-if chain and black weapons in a second one. Because the
	/// keys differ, at most one branch runs. An unknown key returns a default Weapon on which no
	/// attack sprite is set.
	/// </summary>
	public static Weapon GetWeaponByString(string str)
	{
		Weapon weapon = new Weapon ();
		if (str == "weapon_knife") {
			weapon.power = 1;
			weapon.name = "Knife";
			weapon.attackSprite = new AttackSprite ("attack_dagger");
		} else if (str == "weapon_sword") {
			weapon.power = 2;
			weapon.name = "Macuahuitl";
			weapon.attackSprite = new AttackSprite ("attack_sword");
		} else if (str == "weapon_spear") {
			weapon.power = 1;
			// A spear reaches 2 tiles. Knives, swords and actor weapons leave length at the Weapon
			// default.
			weapon.length = 2;
			weapon.name = "Tepoztopilli";
			weapon.attackSprite = new AttackSprite ("attack_spear");
		} else if (str == "weapon_sling") {
			weapon.power = 1;
			// Sling-type weapons take the tile array width as their reach. This value is read once
			// when the weapon is built, not on each attack.
			weapon.length = TileManager.ArrayWidth ();
			weapon.name = "Tematlatl";
			weapon.attackSprite = new AttackSprite ("attack_sling");
			weapon.attackSprite.showShot = true;
		} else if (str == "weapon_magic") {
			weapon.power = 2;
			weapon.length = TileManager.ArrayWidth ();
			weapon.name = "Cehualli";
			weapon.attackSprite = new AttackSprite ("attack_sling");
			weapon.attackSprite.showShot = true;
			// Magic reuses the sling attack sprite but overrides the shot sprite and hides the
			// base sprite with alpha 0.
			weapon.attackSprite.shotspr = "attack_magic";
			weapon.attackSprite.SetBaseAlpha (0f);
		}  else if (str == "weapon_bite") {
			weapon.power = 1;
			weapon.name = "Bite";
			weapon.attackSprite = new AttackSprite ("attack_bite");
		} else if (str == "weapon_bop") {
			weapon.power = 1;
			weapon.name = "Bop";
			weapon.attackSprite = new AttackSprite ("attack_bop");
		}

		// The black weapon chain keeps the same lengths and attack sprites as the plain versions
		// but has 1 more power; the black sword, for example, has 3 against the sword's 2.
		if (str == "weapon_black_knife") {
			weapon.power = 2;
			weapon.name = "Black Knife";
			weapon.attackSprite = new AttackSprite ("attack_dagger");
		} else if (str == "weapon_black_sword") {
			weapon.power = 3;
			weapon.name = "Black Macuahuitl";
			weapon.attackSprite = new AttackSprite ("attack_sword");
		} else if (str == "weapon_black_spear") {
			weapon.power = 2;
			weapon.length = 2;
			weapon.name = "Black Tepoztopilli";
			weapon.attackSprite = new AttackSprite ("attack_spear");
		} else if (str == "weapon_black_sling") {
			weapon.power = 2;
			weapon.length = TileManager.ArrayWidth ();
			weapon.name = "Black Tematlatl";
			weapon.attackSprite = new AttackSprite ("attack_sling");
			weapon.attackSprite.showShot = true;
		}

		return weapon;
	}

	/// <summary>
	/// An unknown key returns a default Armor. The shield's value of 3 is above the basic armor's
	/// 2, and each hit sprite reuses the matching item sprite name.
	/// </summary>
	public static Armor GetArmorByString(string str)
	{
		Armor armor = new Armor ();
		if (str == "armor_basic") {
			armor.name = "Ichcahuipilli";
			armor.value = 2;
			armor.hitSprite = "item_armor";
		} else if (str == "armor_shield") {
			armor.name = "Chimalli";
			armor.value = 3;
			armor.hitSprite = "item_shield";
		}
		return armor;
	}
}
