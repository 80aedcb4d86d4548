using System.Collections.Generic;
#if UNITY_5 || UNITY_5_3_OR_NEWER
using UnityEngine;
#endif
public class UI_Hud : FContainer
{
	public static bool TOUCHSCREEN = false;

	CRObject menuButton;

	//Effects for potion slot
	CRAnimation potionAnim;
	//Effects for found item
	CRAnimation itemAnim;
	//Effect sprites
	CRObject sparklepotion;
	CRObject sparkleitem;




	//temp sprite holder to show to the player when they gain or lose something

	public CRObject tempSprite;

	//found items
	public CRObject foundItem;
	public CRObject foundBox;
	public OutLinedLabel foundLabel;


	static UI_Hud instance;

	//spawn cacao sprites that hit stuff with the money value
	public List<CRObject> cacaos;

	CRObject heart;
	CRAnimation heartbeat;
	CRAnimation explodeHeart;

	public static string killedBy;
	public static int lastLEvel;

	//List of actor statues to show on HUD when spells or items activated
	public List<CRObject> status;

	private bool firstRun = true;

	public int hpTracker = -99;
	public int armTracker = -99;

	CRObject[] bar;
	CRObject[] abar;

	//Money
	public static int money;
	CRObject key;
	public int keys = 0;

	public Item newArmor;
	public Item armor;
	public Item newPotion;
	public Item potion;
	public Item newWeapon;
	public int heartTracker = 0;

	Item weapon;

	//item slot slots
	CRObject weaponSlot;
	CRObject armorSlot;
	CRObject potionSlot;

	//Cacao shit
	CRObject cacao;
	OutLinedLabel clabel;

	List<CRObject> levels;



	//Outreach functions

	//returns true if user hit Latch's box
	public static bool DetectPotionTouch(Vector2 v) {
		if (instance.potionSlot.BoundingBox().Contains(v)) {

			return true;
		}
		return false;
	}

	//returns true if user hit the found item to look at it
	public static bool HitFoundSlot() {
		if (instance.foundBox.isVisible) {
			if (instance.foundBox.BoundingBox().Contains(instance.GetLocalMousePosition())) {
				return true;
			}
		}
		return false;
	}

	//Module to tell if the user hit the menu button
	public static bool HitMenuButton() {
		if (instance.menuButton.isVisible) {
			if (instance.menuButton.BoundingBox().Contains(instance.GetLocalMousePosition())) {
				return true;
			}
		}
		return false;
	}

	// items were found mid game, show the popup so players can see them
	// i is the item instance that the player found
	public static void FLashObject(Item i) {
		if (instance == null) return;

		//Hide the box in case it's visible
		instance.foundBox.isVisible = false;
		//I don't think moving it back is neccesary but it did cause some problems
		instance.foundBox.SetPosition(instance.foundBox.miscVector);
		//remove the found item if there is one
		ClearFoundItem();


		//Is the item good?  (player didn't submit a null object to this function)
		if (i != null) {

			//Show a tutorial if that's in effect
			if (GameManager.tutorial < 2) {
				GameManager.tutorial = 2;
				GameManager.SetTutorial2();
			}

			//Create the container and add it to the bgox
			CRObject temp = new CRObject();
			temp.SetSprite(i.GetSpriteString());
			instance.foundBox.AddChild(temp);
			instance.foundBox.isVisible = true;
			
			//create a label and add it
			instance.foundLabel = new OutLinedLabel("skullboy", i.name);
			instance.foundLabel.y = instance.foundBox.height / 2 + 1 + instance.foundLabel.height / 2;
			instance.foundBox.AddChild(instance.foundLabel);

			instance.foundItem = temp;

			//magic number, this is basically the natural width of the item (square) box plus margin of the screen
			float pad = instance.foundBox.x + 2 + instance.foundLabel.width / 2;
			if (pad > Futile.screen.halfWidth) {
				float diff = pad - Futile.screen.halfWidth + 6;
				instance.foundBox.x -= diff;
			}
		}
	}

	//remove the current found item
	public static void ClearFoundItem() {
		if (instance.foundItem != null) {
			instance.foundItem.RemoveAllChildren();
			instance.foundItem.RemoveFromContainer();
			instance.foundItem = null;
		}
		if (instance.foundLabel != null) {
			instance.foundLabel.RemoveAllChildren();
			instance.foundLabel.RemoveFromContainer();
			instance.foundLabel = null;
		}
	}

	//add temporary sprite when armor or weapon item changes
	public static void AddTEmpSpriteToARmor(string str) {
		instance.tempSprite = new CRObject();
		instance.tempSprite.SetSprite(str);
		instance.tempSprite.miscCounter = 1.2f;
		instance.armorSlot.AddChild(instance.tempSprite);
	}

	//add temporary sprite when weapon item changes
	public static void AddTEmpSpriteToWeapon(string str) {
		instance.tempSprite = new CRObject();
		instance.tempSprite.SetSprite(str);
		instance.tempSprite.miscCounter = 1.2f;
		instance.weaponSlot.AddChild(instance.tempSprite);
	}

	//Module to get the current amount of money the player has
	public static int GetMoney() {
		return money;
	}

	public UI_Hud() {
		Clear();

		instance = this;

		//cacaos that hit enemies or level cubes to give money
		status = new List<CRObject>();
		levels = new List<CRObject>();
		cacaos = new List<CRObject>();

		//Set all this up then use Actual HUD SHow
		heart = new CRObject("ui_heart1");
		heartbeat = new CRAnimation();
		heartbeat.SetupAnimation("ui_heart", 6, false);

		explodeHeart = new CRAnimation();
		explodeHeart.SetupAnimation("heart_explode", 9, false);

		heartbeat.speed = 4;
		explodeHeart.speed = 4;


		heart.x = -Futile.screen.halfWidth + heart.width / 2 + 4;
		heart.y = Futile.screen.halfHeight - heart.height / 2 - 4;
		AddChild(heart);


		//main life bar
		bar = new CRObject[20];
		//armor shown in second bar
		abar = new CRObject[20];

		for (int i = 0;i < bar.Length;i++) {

			CRObject crO = new CRObject("ui_triangle");
			crO.scaleX = -1;
			crO.y = heart.y + heart.height / 2 - crO.height / 2 - 2;
			crO.x = heart.x + heart.width / 2 + crO.width / 2 + 2;
			crO.x += i * crO.width;
			crO.x -= 4 * i;
			crO.x = Mathf.Floor(crO.x);
			crO.y = Mathf.Floor(crO.y);
			bar[i] = crO;
			AddChild(crO);

			CRObject crO2 = new CRObject("ui_icon_armor");
			crO2.SetPosition(crO.GetPosition());
			crO2.x = bar[0].x + i * crO2.width;
			crO2.y = crO.y - crO.height / 2 - crO2.height / 2;
			AddChild(crO2);
			crO2.isVisible = false;
			abar[i] = crO2;
		}

		//Create CC slot
		potionSlot = new CRObject("ui_itemslot_big");

		//create effects for potion slot
		sparklepotion = new CRObject("fx_circlesparkle1");
		potionSlot.AddChild(sparklepotion);
		sparklepotion.isVisible = false;

		//attach the potion icon to the slot
		CRObject wt = new CRObject("ui_icon_potion");
		wt.x = -(potionSlot.width / 2) + wt.width / 2 - 1;
		wt.y = -(potionSlot.height / 2) + wt.height / 2 - 1;

		potionSlot.x = Futile.screen.halfWidth - potionSlot.width / 2 - 4;
		potionSlot.y = Futile.screen.halfHeight - potionSlot.height / 2 - 4;

		potionSlot.AddChild(wt);
		AddChild(potionSlot);

		//Create armor slot;
		armorSlot = new CRObject("ui_itemslot");
		CRObject wt2 = new CRObject("ui_icon_armor");
		wt2.x = -(armorSlot.width / 2) + wt2.width / 2 - 1;
		wt2.y = -(armorSlot.height / 2) + wt2.height / 2 - 1;
		armorSlot.AddChild(wt2);

		armorSlot.x = potionSlot.x - potionSlot.width - 8;
		armorSlot.y = potionSlot.y + 4;

		//create weapon slot;
		weaponSlot = new CRObject("ui_itemslot");
		CRObject wt3 = new CRObject("ui_icon_weapon");
		wt3.x = -(armorSlot.width / 2) + wt3.width / 2 - 1;
		wt3.y = -(armorSlot.height / 2) + wt3.height / 2 - 1;
		weaponSlot.AddChild(wt3);

		weaponSlot.x = armorSlot.x - weaponSlot.width;
		weaponSlot.y = armorSlot.y;

		AddChild(weaponSlot);

		AddChild(armorSlot);

		//Create found item box
		foundBox = new CRObject("ui_itemslot_big");
		foundBox.x = Futile.screen.halfWidth - foundBox.width / 2 - 18;
		foundBox.y = -Futile.screen.halfHeight + foundBox.height / 2 + 24;
		foundBox.miscVector = foundBox.GetPosition();
		AddChild(foundBox);
		foundBox.isVisible = false;

		sparkleitem = new CRObject("fx_circlesparkle1");
		foundBox.AddChild(sparkleitem);


		itemAnim = new CRAnimation();
		itemAnim.SetupAnimation("fx_circlesparkle", 12, true);
		potionAnim = new CRAnimation();
		potionAnim.SetupAnimation("fx_circlesparkle", 12, true);



		//CACAO
		//money sprites and label
		//money label
		clabel = new OutLinedLabel("skullboy", "$0");
		clabel.SetJustifcation(FLabelAlignment.Left);
		clabel.x = weaponSlot.x - weaponSlot.width / 2 - clabel.width / 2 - 12;
		clabel.y = weaponSlot.y + 4;
		AddChild(clabel);

		//Cracao sprite
		cacao = new CRObject("item_cacao");
		cacao.x = clabel.x - cacao.width / 2 - 1;
		cacao.y = clabel.y;
		AddChild(cacao);

		//Key for Big House
		key = new CRObject("item_key");
		key.x = cacao.x - cacao.width / 2 - key.width / 2;
		key.y = cacao.y;
		AddChild(key);
		key.isVisible = false;

		menuButton = new CRObject();
		menuButton.SetSprite("ui_menubutton");
		menuButton.x = -Futile.screen.halfWidth + menuButton.width / 2;
		menuButton.y = -Futile.screen.halfHeight + menuButton.height / 2;
		AddChild(menuButton);
	}

	//Create a list of blocks or dots depending on what level the player is on
	public void DisplayLevel() {
		int rem = (int)Mathf.Floor(GameManager.currentLevel / 5);
		int cur = GameManager.currentLevel - rem * 5;
		float maxWid = 64;
		float maxHi = 16;

		float curX = 0;
		float curY = -(rem * maxHi) / 2;

		//make sure to remove the previous list before displaying a new one
		if (levels == null) {
			levels = new List<CRObject>();
		} else {
			for (int i = 0;i < levels.Count;i++) {
				levels[i].RemoveAllChildren();
				levels[i].RemoveFromContainer();
			}
			levels.Clear();
		}
		//create a list at the end of the list, where the dots will go if there
		//are less than five to go
		for (int i = 0;i < rem;i++) {
			CRObject temp = new CRObject("ui_dash");
			
			temp.miscString = "ui_dashfade";
			temp.x = 0;
			temp.y = curY + i * temp.height;
			if (temp.width > maxWid) {
				maxWid = temp.width;
			}
			if (temp.height > maxHi) {
				maxHi = temp.height;
			}
			AddChild(temp);
			levels.Add(temp);
		}

		float labelY = 0;
		curX = -(maxWid / 2);

		//test if there are no dashes
		if (curY == 0) {
			curY -= maxHi;
			labelY = curY + maxHi + 14;
		} else {

			curY = (rem * maxHi) / 2;
			curY -= maxHi;
			labelY = curY + maxHi + 14;
			if (cur == 0) {
				labelY -= maxHi / 2;
				labelY -= 8;
			}
		}
		//Create a new list item for each cube
		for (int i = 0;i < cur; i++) {
			CRObject temp = new CRObject("ui_dot");
			temp.miscString = "ui_dotfade";
			temp.x = curX + temp.width / 2;
			temp.y = curY + temp.height;
			curX += temp.width;
			AddChild(temp);
			levels.Add(temp);
		}

		//add the LEVEL xx label
		CRObject lll = new CRObject();
		lll.y = labelY;
		AddChild(lll);

		OutLinedLabel crl = new OutLinedLabel("skullboy", TextStrings.GetTextByInt(23));
		lll.AddChild(crl);


		levels.Add(lll);


		//turn the first one off so it can start fading in
		if (levels.Count > 0) levels[0].miscCounter = 1.3f;

	}
	public static void POpLevel() {
		instance.DisplayLevel();
	}

	public void HandleHideUI() {
		for (int i = 0;i < bar.Length;i++) {
			bar[i].isVisible = false;
		}
		for (int i = 0;i < abar.Length;i++) {
			abar[i].isVisible = false;
		}
		key.isVisible = false;
		weaponSlot.isVisible = false;
		armorSlot.isVisible = false;
		potionSlot.isVisible = false;
		cacao.isVisible = false;
		clabel.isVisible = false;
		explodeHeart.ResetAnimation();
		menuButton.isVisible = false;
	}
	public static void ActuallyHIdeUI() {
		instance.isVisible = false;
	}
	public static void ActuallyShowUI() {
		instance.isVisible = true;
	}

	//sFunctions called by implements
	public static void HideUIGO() {
		instance.HandleHideUI();
	}

	//Explode the heart with a nice particle effect
	public static void ExplodeHeart(Vector2 v, float spd, bool explode) {
		instance.ExplodeTheHeart(v, spd, explode);
	}

	//Call from HUD manager to find out if the heart is done exploding
	public static bool HeartDOne() {
		return instance.explodeHeart.Done();
	}
	public void ExplodeTheHeart(Vector2 v, float spd, bool explode) {
		if (explode) {
			//heart exploding
			explodeHeart.RunAnimation(heart);
		}
	}

	public void HandleShowUI() {
		// Update draws the life and armor bars again only when these differ from the actor's.
		hpTracker = -99;
		armTracker = -99;

		key.isVisible = true;
		weaponSlot.isVisible = true;
		armorSlot.isVisible = true;
		potionSlot.isVisible = true;
		cacao.isVisible = true;
		clabel.isVisible = true;
		menuButton.isVisible = true;

		//Reset the heart graphic
		heart.SetElement(Futile.atlasManager.GetElementWithName("ui_heart1"));
		heart.x = -Futile.screen.halfWidth + heart.width / 2 + 2;
		heart.y = Futile.screen.halfHeight - heart.height / 2 - 2;
	}

	public static void ShowUIGO() {
		//set all the GUI stuff visible then show the actual HUD
		instance.HandleShowUI();
		ActuallyShowUI();
	}

	public static bool HasKey() {
		if (instance.keys > 0) return true;
		return false;
	}
	public static void AddKey() {
		if (!instance.key.isVisible) {
			FXObject fx = new FXObject();
			fx.CallOUtlineSparkle();
			instance.key.AddChild(fx);
			SpecialFX.runSpecialEffect(fx);
			SpecialFX.ShakeObject(instance.key, 2);
		}
		instance.key.isVisible = true;
		instance.keys += 1;
	}
	public static void UseKeys() {
		instance.key.isVisible = false;

		FXObject fx = new FXObject();
		fx.CallOUtlineSparkle();
		fx.SetPosition(instance.key.GetPosition());
		instance.AddChild(fx);
		SpecialFX.runSpecialEffect(fx);

		instance.keys = 0;
	}

	//show the cacaos that the player found
	public static void AddCacaos(Vector2 v) {
		if (instance != null) {
			Vector2 hVec = instance.OtherToLocal(TileManager.GetActiveContainer(), v);
			CRObject temp = new CRObject("ui_icon_cacao");
			temp.isVisible = false;
			if (Random.Range(0, 100) < 50) temp.scaleX = -1;
			if (Random.Range(0, 100) < 50) temp.scaleY = -1;
			temp.SetPosition(hVec);
			instance.AddChild(temp);
			instance.cacaos.Add(temp);
		}
	}
	//Shows the player zooting the key back to the HUD
	public static void ZoomKey(Vector2 v) {
		if (instance != null) {
			Vector2 hVec = instance.OtherToLocal(TileManager.GetActiveContainer(), v);
			CRObject temp = new CRObject("item_key");
			int r = Random.Range(0, 100);
			
			temp.SetPosition(hVec);
			instance.AddChild(temp);
			temp.miscData = 300;

			temp.miscVector = instance.key.GetPosition();
			SpecialFX.AddMover(temp);
		}
	}
	public static int GetCacaos() {
		return money;
	}
	//Handles when the player finds cacaos
	public static void ManuallySetCacao(int i) {
		money = i;
		if (money < 0) money = 0;
		instance.clabel.SetText("$" + money);
		SpecialFX.ShakeObject(instance.cacao, 2);
	}
	public static void BeatHeart() {
		if (instance != null) {
			instance.heartTracker = 1;
			instance.heartbeat.ResetAnimation();
		}
	}

	//hit big heart.  sparkle and beat.
	public static void HitHeart() {
		if (instance != null) {
			if (instance.heartTracker == 0) {
				instance.heartTracker = 1;
				instance.heartbeat.ResetAnimation();
			}
			FXObject fx = new FXObject();
			fx.CallSmallExplode();
			if (Random.Range(0, 100) < 50) fx.scaleX = -1;
			if (Random.Range(0, 100) < 50) fx.scaleY = -1;
			fx.x += Random.Range(-3, 4);
			fx.y += Random.Range(-3, 4);
			instance.heart.AddChild(fx);
			SpecialFX.runSpecialEffect(fx);
		}
	}
	public static void HitArmor() {
		if (instance != null) {
			FXObject fx = new FXObject();
			fx.CallMediumExplode();
			fx.SetPosition(instance.armorSlot.GetPosition());
			if (Random.Range(0, 100) < 50) fx.scaleX = -1;
			if (Random.Range(0, 100) < 50) fx.scaleY = -1;
			fx.x += Random.Range(-2, 3);
			fx.y += Random.Range(-2, 3);
			instance.AddChild(fx);
			SpecialFX.runSpecialEffect(fx);
		}
	}
	//Hidden module for trigger playeractor shake graphic
	public static void ShakeWeapon() {
		SpecialFX.ShakeObject(instance.weaponSlot, 4);
	}
	//Hidden module for trigger playeractor shake graphic
	public static void ShakeArmor() {
		SpecialFX.ShakeObject(instance.armorSlot, 4);
	}
	//Hidden module for trigger playeractor shake graphic
	public static void ShakePotion() {
		SpecialFX.ShakeObject(instance.potionSlot, 3);
	}
	//Sparkle effects around the potion slot
	public static void SparklePotion() {
		int limit = UnityEngine.Random.Range(6, 12);
		for (int i = 0;i < limit;i++) {
			FXObject fx = new FXObject();
			fx.CallOUtlineSparkle();
			if (instance.potion != null) fx.x = Random.Range(-instance.potionSlot.width / 2, instance.potionSlot.width / 2);
			fx.y = Random.Range(-instance.potionSlot.height / 2, instance.potionSlot.height / 2);
			instance.potionSlot.AddChild(fx);
			SpecialFX.runSpecialEffect(fx);
		}
	}

	//Called by HudManager to start the animaitons, testing to see if new items were picked up
	private static void HandleIconAnims() {
		//test cacaos
		if (instance.cacaos.Count > 0) {
			CRObject temp = instance.cacaos[0];
			temp.isVisible = true;
			//run the temp cacaos till'e hit the cash info
			CRMover.StraightLineBetweenTwoPoints(temp, temp.GetPosition(), instance.cacao.GetPosition(), 250, true);
			if (Vector2.Distance(temp.GetPosition(), instance.cacao.GetPosition()) < 2) {
				//play sparkle effect

				FXObject fx = new FXObject();
				fx.CallOUtlineSparkle();
				fx.x = Random.Range(-2, 2);
				fx.y = Random.Range(-2, 2);
				instance.cacao.AddChild(fx);
				SpecialFX.runSpecialEffect(fx);
				temp.RemoveAllChildren();
				temp.RemoveFromContainer();
				instance.cacaos.RemoveAt(0);
				money += 1;
				FSoundManager.PlaySound("cacao", 0.1f);
				instance.clabel.SetText("$" + money);
				SpecialFX.ShakeObject(instance.cacao, 2);
				SpecialFX.ShakeObject(instance.clabel, 2);
				SpecialFX.FlashObject(instance.cacao, Color.white, 1);

			}
		}
		//test new weapon

		if (instance.newWeapon != null) {
			CRMover.StraightLineBetweenTwoPoints(instance.newWeapon, instance.newWeapon.GetPosition(), instance.weaponSlot.GetPosition(), 250, true);
			if (Vector2.Distance(instance.newWeapon.GetPosition(), instance.weaponSlot.GetPosition()) < 2) {
				ShakeWeapon();
				instance.newWeapon.SetPosition(Vector2.zero);
				instance.weaponSlot.AddChild(instance.newWeapon);
				instance.weapon = instance.newWeapon;
				instance.newWeapon = null;

				SpecialFX.FlashObject(instance.weapon, Color.white, 1);
				int limit = UnityEngine.Random.Range(5, 10);
				for (int i = 0;i < limit;i++) {
					FXObject fx = new FXObject();
					fx.CallOUtlineSparkle();
					fx.x = Random.Range(-7, 7);
					fx.y = Random.Range(-7, 7);
					instance.weaponSlot.AddChild(fx);
					SpecialFX.runSpecialEffect(fx);
				}
			}
		}
		//test armor
		if (instance.newArmor != null) {
			CRMover.StraightLineBetweenTwoPoints(instance.newArmor, instance.newArmor.GetPosition(), instance.armorSlot.GetPosition(), 250, true);
			if (Vector2.Distance(instance.newArmor.GetPosition(), instance.armorSlot.GetPosition()) < 2) {
				ShakeArmor();
				instance.newArmor.SetPosition(Vector2.zero);
				instance.armorSlot.AddChild(instance.newArmor);
				instance.armor = instance.newArmor;
				instance.newArmor = null;

				SpecialFX.FlashObject(instance.armor, Color.white, 1);
				int limit = UnityEngine.Random.Range(5, 10);
				for (int i = 0;i < limit;i++) {
					FXObject fx = new FXObject();
					fx.CallOUtlineSparkle();
					fx.x = Random.Range(-7, 7);
					fx.y = Random.Range(-7, 7);
					instance.armorSlot.AddChild(fx);
					SpecialFX.runSpecialEffect(fx);
				}
			}
		}

		//test potions
		if (instance.newPotion != null) {
			CRMover.StraightLineBetweenTwoPoints(instance.newPotion, instance.newPotion.GetPosition(), instance.potionSlot.GetPosition(), 250, true);
			if (Vector2.Distance(instance.newPotion.GetPosition(), instance.potionSlot.GetPosition()) < 2) {
				ShakePotion();
				instance.newPotion.SetPosition(Vector2.zero);
				instance.potionSlot.AddChild(instance.newPotion);
				instance.potion = instance.newPotion;
				instance.newPotion = null;

				SpecialFX.FlashObject(instance.potion, Color.white, 1);
				int limit = UnityEngine.Random.Range(5, 10);
				for (int i = 0;i < limit;i++) {
					FXObject fx = new FXObject();
					fx.CallOUtlineSparkle();
					fx.x = Random.Range(-7, 7);
					fx.y = Random.Range(-7, 7);
					instance.potionSlot.AddChild(fx);
					SpecialFX.runSpecialEffect(fx);
				}
			}
		}
	}

	//Create a sprite for the protective and offensive bonus and temporary invincibility
	public void HandleStatus(CRActor a) {
		if (a == null) return;

		bool update = false;
		int poison = 0;
		int star = 0;
		int shield = 0;
		int weapon = 0;
		int confused = 0;
		int invisible = 0;

		if (a.bonusArmor > 0) shield = 1;
		if (a.bonusAttack > 0) weapon = 1;
		if (a.invulnerableFrames > 0) star = 1;
		if (a.confused > 0) confused = 1;
		if (a.invisible > 0) invisible = 1;


		//Make sure each one only shows once, otherwise ADD a new one and repeat positioning code
		List<CRObject> deletmenow = null;
		for (int i = 0;i < status.Count; i++) {
			//Jiggle movement, similar to item icon jiggling
			status[i].miscCounter += Time.deltaTime * 2;
			if (status[i].miscCounter >= 1) {
				status[i].y += 1;
				status[i].miscCounter = 0;
				if (status[i].y > status[i].miscVector.y + 2) {
					status[i].y = status[i].miscVector.y;
				}

			}


			if (status[i].miscData == 6) {//invisible
				if (invisible == 0) {//remove it because the first test to see if it is old failed
					if (deletmenow == null) deletmenow = new List<CRObject>();
					deletmenow.Add(status[i]);
					update = true;
				} else {//test to see if it was a duplicate
					invisible = 2;
				}
			}
			if (status[i].miscData == 5) {//Confused
				if (confused == 0) {//remove it because the first test to see if it is old failed
					if (deletmenow == null) deletmenow = new List<CRObject>();
					deletmenow.Add(status[i]);
					update = true;
				} else {//test to see if it was a duplicate
					confused = 2;
				}
			}
			if (status[i].miscData == 4) {//weapon
				if (weapon == 0) {//remove it because the first test to see if it is old failed
					if (deletmenow == null) deletmenow = new List<CRObject>();
					deletmenow.Add(status[i]);
					update = true;
				} else {//test to see if it was a duplicate
					weapon = 2;
				}
			}
			if (status[i].miscData == 3) {//shield
				if (shield == 0) {//remove it because the first test to see if it is old failed
					if (deletmenow == null) deletmenow = new List<CRObject>();
					deletmenow.Add(status[i]);
					update = true;
				} else {//test to see if it was a duplicate
					shield = 2;
				}
			}
			if (status[i].miscData == 2) {//star
				if (star == 0) {//remove it because the first test to see if it is old failed
					if (deletmenow == null) deletmenow = new List<CRObject>();
					deletmenow.Add(status[i]);
					update = true;
				} else {//test to see if it was a duplicate
					star = 2;
				}
			}
			if (status[i].miscData == 1) {//poison
				if (poison == 0) {//remove it because the first test to see if it is old failed
					if (deletmenow == null) deletmenow = new List<CRObject>();
					deletmenow.Add(status[i]);
					update = true;
				} else {//test to see if it was a duplicate
					poison = 2;
				}
			}
		}
		//add new
		if (poison == 1) {//add a new one
			CRObject temp = new CRObject();
			temp.miscData = 1;
			temp.SetSprite("ui_icon_poison");
			status.Add(temp);
			AddChild(temp);
			update = true;
		} 
		if (star == 1) {//add a new one
			CRObject temp = new CRObject();
			temp.miscData = 2;
			temp.SetSprite("ui_icon_star");
			status.Add(temp);
			AddChild(temp);
			update = true;
		} 
		if (confused == 1) {//add a new one
			CRObject temp = new CRObject();
			temp.miscData = 5;
			temp.SetSprite("ui_icon_confused");
			status.Add(temp);
			AddChild(temp);
			update = true;
		}
		if (invisible == 1) {//add a new one
			CRObject temp = new CRObject();
			temp.miscData = 6;
			temp.SetSprite("ui_icon_invisible");
			status.Add(temp);
			AddChild(temp);
			update = true;
		}
		if (shield == 1) {//add a new one
			CRObject temp = new CRObject();
			temp.SetSprite("ui_icon_plusarmor");
			status.Add(temp);
			temp.miscData = 3;
			AddChild(temp);
			update = true;
		} 
		if (weapon == 1) {//add a new one
			CRObject temp = new CRObject();
			temp.SetSprite("ui_icon_plusweapon");
			temp.miscData = 4;
			status.Add(temp);
			AddChild(temp);
			update = true;
		}
			//Remove all the stale items
			if (deletmenow != null) {
			for (int i = 0;i < deletmenow.Count;i++) {
				status.Remove(deletmenow[i]); 
				deletmenow[i].RemoveFromContainer();
				deletmenow[i].RemoveAllChildren();
			}
			deletmenow.Clear();
		}

		//Re-set the positions to maintain a nice line
		if (update) {
			//Re-set positions
			for (int i = 0; i < status.Count; i++) {
				status[i].x = -Futile.screen.halfWidth + 2 + status[i].halfWidth + i * (status[i].width + 2);
				status[i].y = heart.y - heart.height / 2 - 2 - status[i].height / 2;
				if (status[i].miscVector == Vector2.zero) {
					status[i].miscVector = status[i].GetPosition();
				}
			}
		}
		
	}
	public static void Update() {
		if (instance != null) {
			int limit;
			//Found item can show for a while but then fades out
			if (instance.foundBox.isVisible) {
				//start the overlay effects
				instance.foundBox.miscData -= Time.deltaTime;
				
				if (instance.foundBox.miscData <= 0) {
					instance.foundBox.miscData = UnityEngine.Random.Range(0.5f, 2.5f);
					FXObject fx = new FXObject();
					fx.CallOUtlineSparkle();
					fx.x = Random.Range(-instance.foundBox.width / 2, instance.foundBox.width / 2);
					fx.y = Random.Range(-instance.foundBox.height / 2, instance.foundBox.height / 2);
					instance.foundBox.AddChild(fx);
					SpecialFX.runSpecialEffect(fx);
				}
				//it has micCounter to shake around
				instance.foundBox.miscCounter += Time.deltaTime * 2;
				if (instance.foundBox.miscCounter >= 1) {
					//bob the item box
					instance.foundBox.miscCounter = 0;
					instance.foundBox.y += 1;
					if (instance.foundBox.y > instance.foundBox.miscVector.y + 4) {
						instance.foundBox.y = instance.foundBox.miscVector.y;
					}

				}


			}

			//Remove temp sprite
			if (instance.tempSprite != null) {
				instance.tempSprite.miscCounter -= Time.deltaTime;
				if (instance.tempSprite.miscCounter <= 0) {
					instance.tempSprite.RemoveAllChildren();
					instance.tempSprite.RemoveFromContainer();
					instance.tempSprite = null;
				}
			}

			//Only handle this on the first in the list since it just cascades from there
			if (instance.levels.Count > 0) {
				instance.levels[0].miscCounter -= Time.deltaTime;
				//test it here since it's done being used as a timer
				if (instance.levels[0].miscCounter <= 0) {
					//starte the cascade in the posit order 0-x, becasue 
					//if it's null this is the last item and the list needs to be cleared
					if (instance.levels[0].miscString == null) {
						//no more
						for (int i = 0; i < instance.levels.Count; i++) {
							instance.levels[i].RemoveAllChildren();
							instance.levels[i].RemoveFromContainer();
						}
						instance.levels.Clear();
					} else {
						//set all flagged for change and then reset timer
						for (int i = 0; i < instance.levels.Count; i++) {
							if (instance.levels[i].miscString != null) {
								instance.levels[i].SetElement(Futile.atlasManager.GetElementWithName(instance.levels[i].miscString));
							}
							instance.levels[i].miscString = null;
						}
						instance.levels[0].miscCounter = .1f;
					}

				}
			}

			if (ActorManager.getActorAtIndex(0) == null) return;


			//Show/hide the player stats
			instance.HandleStatus(ActorManager.getActorAtIndex(0));

			HandleIconAnims();
			//Heart beating
			if (instance.heartTracker > 0) {
				instance.heartbeat.RunAnimation(instance.heart);
				if (instance.heartbeat.Done()) {
					instance.heartbeat.ResetAnimation();
					instance.heartTracker = 0;
				}
			}

			//test potion for special animations
			if (ActorManager.getActorAtIndex(0).potion != null) {
				if (instance.sparklepotion.isVisible) {
					instance.potionAnim.RunAnimation(instance.sparklepotion);
				} else {
					instance.sparklepotion.isVisible = true;
				}
			} else {
				if (instance.sparklepotion.isVisible) {
					instance.sparklepotion.isVisible = false;
				}
			}

			//test animaitons for found item boxes
			if (instance.foundBox.isVisible) {
				instance.itemAnim.RunAnimation(instance.sparkleitem);
			}



			//static HUD stuff

			int current = ActorManager.getActorAtIndex(0).HP;
			if (current != instance.hpTracker) {
				int oldT = instance.hpTracker;
				bool remove = false;
				if (instance.hpTracker > current && !instance.firstRun) {
					remove = true;
				}
				instance.hpTracker = current;


				for (int i = 0;i < instance.bar.Length; i++) {
					if (i < current) {
						if (!instance.bar[i].isVisible && !instance.firstRun && current > oldT) {
							//Add a FX object on the sprite and move it upwards
							//add effects from the middle by setiing the bar position then adding
							//new object 30 beyond the inital position
							limit = UnityEngine.Random.Range(2, 8);
							for (int j = 0;j < limit;j++) {
								FXObject fx = new FXObject();
								fx.CallOUtlineSparkle();
								fx.x = Random.Range(-6, 6);
								fx.y = Random.Range(-6, 6);
								fx.SetSpeed(2);

								CRObject fxContain = new CRObject();
								fxContain.AddChild(fx);
								fxContain.SetPosition(instance.bar[i].GetPosition());
								instance.bar[i].container.AddChild(fxContain);
								fxContain.miscData = Random.Range(10, 100);
								fxContain.miscVector = fxContain.GetPosition();
								fxContain.miscVector.y += 30;

								SpecialFX.runSpecialEffect(fx);
								SpecialFX.AddMover(fxContain);

							}
						}

						instance.bar[i].isVisible = true;

						FXObject fx_ = new FXObject();
						fx_.CallOUtlineSparkle();
						SpecialFX.runSpecialEffect(fx_);

						if (remove) {
							SpecialFX.ShakeObject(instance.bar[i], 2);
						}
					} else {
						if (instance.bar[i].isVisible) {
							if (remove) {
								//gently trigger the fade when the player loses health
								FXObject fx = new FXObject();
								fx.CallSmallExplode();
								fx.SetPosition(instance.bar[i].GetPosition());
								SpecialFX.runSpecialEffect(fx);
								instance.AddChild(fx);
								limit = UnityEngine.Random.Range(2, 8);
								for (int j = 0;j < limit;j++) {
									FXObject fx2 = new FXObject();
									fx2.CallOUtlineSparkle();
									fx2.x = Random.Range(-6, 6);
									fx2.y = Random.Range(-6, 6);
									fx2.SetSpeed(2);

									CRObject fxContain = new CRObject();
									fxContain.AddChild(fx2);
									fxContain.SetPosition(instance.bar[i].GetPosition());
									instance.bar[i].container.AddChild(fxContain);
									fxContain.miscData = Random.Range(10, 100);
									fxContain.miscVector = fxContain.GetPosition();
									fxContain.miscVector.y -= 30;

									SpecialFX.runSpecialEffect(fx2);
									SpecialFX.AddMover(fxContain);
								}
							}
						}
						instance.bar[i].isVisible = false;
					}
				}
			}

			int currentA = 0;
			if (ActorManager.getActorAtIndex(0).armor != null) currentA = ActorManager.getActorAtIndex(0).armor.GetArmor().value;
			if (currentA != instance.armTracker) {
				int oldT = instance.armTracker;
				bool remove = false;
				if (instance.armTracker > currentA && !instance.firstRun) {
					remove = true;
				}
				instance.armTracker = currentA;
				for (int i = 0;i < instance.abar.Length; i++) {
					if (i < currentA) {
						if (!instance.abar[i].isVisible && !instance.firstRun && currentA > oldT) {
							//Add a FX object on the sprite and move it upwards
							//add effects from the middle by setiing the bar position then adding
							//new object 30 beyond the inital position
							limit = UnityEngine.Random.Range(2, 8);
							for (int j = 0;j < limit;j++) {
								FXObject fx = new FXObject();
								fx.CallOUtlineSparkle();
								fx.x = Random.Range(-6, 6);
								fx.y = Random.Range(-6, 6);
								fx.SetSpeed(2);

								CRObject fxContain = new CRObject();
								fxContain.AddChild(fx);
								fxContain.SetPosition(instance.abar[i].GetPosition());
								instance.abar[i].container.AddChild(fxContain);
								fxContain.miscData = Random.Range(10, 100);
								fxContain.miscVector = fxContain.GetPosition();
								fxContain.miscVector.y += 30;

								SpecialFX.runSpecialEffect(fx);
								SpecialFX.AddMover(fxContain);
							}
						}

						instance.abar[i].isVisible = true;
						if (remove) {
							SpecialFX.ShakeObject(instance.abar[i], 2);
						}
					} else {
						if (instance.abar[i].isVisible) {
							FXObject fx = new FXObject();
							fx.CallSmallExplode();

							fx.SetPosition(instance.abar[i].GetPosition());
							SpecialFX.runSpecialEffect(fx);
							instance.AddChild(fx);
							
							if (remove) {
								limit = UnityEngine.Random.Range(2, 8);
								//gently trigger the fade when the player loses armor
								for (int j = 0;j < limit;j++) {
									FXObject fx2 = new FXObject();
									fx2.CallOUtlineSparkle();
									fx2.x = Random.Range(-6, 6);
									fx2.y = Random.Range(-6, 6);
									fx2.SetSpeed(2);

									CRObject fxContain = new CRObject();
									fxContain.AddChild(fx2);
									fxContain.SetPosition(instance.abar[i].GetPosition());
									instance.abar[i].container.AddChild(fxContain);
									fxContain.miscData = Random.Range(10, 100);
									fxContain.miscVector = fxContain.GetPosition();
									fxContain.miscVector.y -= 30;

									SpecialFX.runSpecialEffect(fx2);
									SpecialFX.AddMover(fxContain);
								}
							}
						}
						instance.abar[i].isVisible = false;
					}
				}
			}


			//test potion
			if (instance.potion != ActorManager.getActorAtIndex(0).potion) {
				if (instance.potion != null) {
					Item temp = CRMasterGenerator.GetItemByString(instance.potion.spawn);
					if (instance.potion.CONSUMED) temp = null;
					if (temp != null) {
						temp.gamePosition = new int[2];
						temp.gamePosition[0] = ActorManager.getActorAtIndex(0).gamePosition[0];
						temp.gamePosition[1] = ActorManager.getActorAtIndex(0).gamePosition[1];
						ActorManager.AddItemDrop(temp);
					}
					instance.potion.RemoveFromContainer();
					instance.potion.RemoveAllChildren();
					instance.potion = null;
				}
				//wait to see if new ones are being added before adding one on an empty
				//pretty sure this isn't even an issue anymore
				if (instance.newPotion == null) {
					instance.potion = ActorManager.getActorAtIndex(0).potion;
					if (instance.potion != null) instance.potionSlot.AddChild(instance.potion);
				}

			}
			//test weapon
			if (instance.weapon != ActorManager.getActorAtIndex(0).GetWeapon()) {
				if (instance.weapon != null) {
					bool fire = instance.weapon.GetWeapon().onFire;
					Item temp = CRMasterGenerator.GetItemByString(instance.weapon.spawn);
					temp.GetWeapon().onFire = fire;
					if (fire) {
						temp.name = TextStrings.GetTextByInt(66) + " " + temp.name;
						temp.GetWeapon().name = TextStrings.GetTextByInt(66) + " " + temp.GetWeapon().name;
					}
					temp.gamePosition = new int[2];
					temp.gamePosition[0] = ActorManager.getActorAtIndex(0).gamePosition[0];
					temp.gamePosition[1] = ActorManager.getActorAtIndex(0).gamePosition[1];
					ActorManager.AddItemDrop(temp);
					instance.weapon.RemoveFromContainer();
					instance.weapon.RemoveAllChildren();
					instance.weapon = null;
				}
				if (instance.newWeapon == null) {
					instance.weapon = ActorManager.getActorAtIndex(0).GetWeapon();
					instance.weaponSlot.AddChild(instance.weapon);
				}
				
			}

			//Test armor
			if (instance.armor != ActorManager.getActorAtIndex(0).armor) {
				if (instance.armor != null) {
					Item temp = CRMasterGenerator.GetItemByString(instance.armor.spawn);
					if (temp.GetArmor() != null) temp.GetArmor().value = instance.armor.GetArmor().value;
					temp.gamePosition = new int[2];
					temp.gamePosition[0] = ActorManager.getActorAtIndex(0).gamePosition[0];
					temp.gamePosition[1] = ActorManager.getActorAtIndex(0).gamePosition[1];
					if (instance.armor.GetArmor().value > 0) ActorManager.AddItemDrop(temp);
					instance.armor.RemoveFromContainer();
					instance.armor.RemoveAllChildren();
					instance.armor = null;
				}
				if (instance.newArmor == null) {
					instance.armor = ActorManager.getActorAtIndex(0).armor;
					if (instance.armor != null) instance.armorSlot.AddChild(instance.armor);
				}
			}


			//test potion
			if (instance.potion != ActorManager.getActorAtIndex(0).potion) {
				if (instance.potion != null) {
					instance.potion.RemoveFromContainer();
					instance.potion.RemoveAllChildren();
					instance.potion = null;
				}
				//wait to see if new ones are being added before adding one on an empty
				if (instance.newPotion == null) {
					instance.potion = ActorManager.getActorAtIndex(0).potion;
					if (instance.potion != null) instance.potionSlot.AddChild(instance.potion);
				}
			}

			//test weapon special effects
			if (instance.weapon != null && instance.weapon.special) {

				instance.weapon.miscCounter -= Time.deltaTime;
				if (instance.weapon.miscCounter <= 0) {
					instance.weapon.miscCounter = Random.Range(.090f, .90f);
					FXObject fx = new FXObject();
					fx.CallOUtlineSparkle();
					instance.weapon.AddChild(fx);
					fx.x += Random.Range(-5, 5);
					fx.y += Random.Range(-5, 5);
					SpecialFX.runSpecialEffect(fx);
				}
			} else if (instance.weapon != null && instance.weapon.GetWeapon().onFire) {
				if (instance.weapon.effectObject == null) {
					instance.weapon.effectObject = new CRObject();
					instance.weapon.effectObject.SetSprite("fx_fire_tiny1");
					instance.weapon.AddChild(instance.weapon.effectObject);
					instance.weapon.miscAnim = new CRAnimation();
					instance.weapon.miscAnim.SetupAnimation("fx_fire_tiny", 6, true);
				} else {
					instance.weapon.miscAnim.RunAnimation(instance.weapon.effectObject);
				}
			}
			//test armor special effects
			if (instance.armor != null && instance.armor.special) {
				
					instance.armor.miscCounter -= Time.deltaTime;
					if (instance.armor.miscCounter <= 0) {
						instance.armor.miscCounter = Random.Range(.090f, .90f);
						FXObject fx = new FXObject();
						fx.CallOUtlineSparkle();
						instance.armor.AddChild(fx);
						fx.x += Random.Range(-5, 5);
						fx.y += Random.Range(-5, 5);
						SpecialFX.runSpecialEffect(fx);
				}
			}
			instance.firstRun = false;
		}
	}

	public static void PopText(string str) {
		UI_TextPop tp = new UI_TextPop(str);
		tp.y = -Futile.screen.halfHeight + tp.height / 2 + 2;
		Futile.stage.AddChild(tp);
		tp.sortZ = instance.sortZ + 1;
	}

	//Shuts off sprite temp items when player dies
	public static void ClearItems() {
		if (instance.weapon != null) {
			instance.weapon.RemoveAllChildren();
			instance.weapon.RemoveFromContainer();
			instance.weapon = null;
		}
		if (instance.armor != null) {
			instance.armor.RemoveAllChildren();
			instance.armor.RemoveFromContainer();
			instance.armor = null;
		}
		if (instance.potion != null) {
			instance.potion.RemoveAllChildren();
			instance.potion.RemoveFromContainer();
			instance.potion = null;
		}
	}
	//new weapon added
	public static void AddNewWeapon(Item w) {
		instance.AddChild(w);
		Vector2 v = instance.OtherToLocal(TileManager.GetActiveContainer(), w.GetPosition());
		w.SetPosition(v);
		instance.newWeapon = w;
	}
	//new armor added
	public static void AddNewArmor(Item w) {
		instance.AddChild(w);
		Vector2 v = instance.OtherToLocal(TileManager.GetActiveContainer(), w.GetPosition());
		w.SetPosition(v);
		instance.newArmor = w;
	}
	//new potion added
	public static void AddNewPotion(Item w) {
		instance.AddChild(w);
		Vector2 v = instance.OtherToLocal(TileManager.GetActiveContainer(), w.GetPosition());
		w.SetPosition(v);
		instance.newPotion = w;
	}

	//erase the damn thing when the scene ends or something goes wrong
	public static void Clear() {
		if (instance != null) {
			instance.RemoveAllChildren();
			instance.RemoveFromContainer();
			instance = null;
		}
	}
}
