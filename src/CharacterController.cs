/*
 * Polls keyboard and gamepad actions and the first touch each frame, and turns them into shared
 * static flags: pressing flags on InputManager, the swipe and press flags here, and
 * UI_Hud.TOUCHSCREEN, which records whether touch or another input was used last. Start must run
 * before Update because it builds the bindings that Update reads. A held direction builds up
 * holdcounter until that direction is passed to InputManager.SetPressDown. A touch that moves far
 * enough becomes a one-frame swipe flag. A touch that ends without a swipe is handled as a tap and
 * routed to the menu or to HUD hit tests.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour
{
	/// <summary>
	/// Int value of the direction most recently held, taken from ActorDirections; set back to 0
	/// after each repeat or when holdcounter decays to zero.
	/// </summary>
	private static int lastInput;
	private static float holdcounter;
	/// <summary>
	/// holdcounter grows 2 per second while its direction is still held from the previous frame. It
	/// also decays 1 per second every frame, so about 3 seconds of holding passes this threshold.
	/// </summary>
	private static float holdthreshold = 3;
	/// <summary>
	/// Start of the current touch, divided by CRSceneManager.diviser; Vector2.zero marks that no
	/// touch is in progress.
	/// </summary>
	private static Vector2 starttouch;
	/// <summary>
	/// Set once the current touch has been used as a swipe or a tap, so one touch yields at most
	/// one of them.
	/// </summary>
	private static bool tookTouch;
	private static MyCharacterActions actions;
	/// <summary>
	/// Touch results for other code to read; a swipe flag stays true for a single frame, because
	/// the next frame of the same touch clears it.
	/// </summary>
	public static bool swipeLeft;
	public static bool swipeRight;
	public static bool swipeUp;
	public static bool swipeDown;
	public static bool enterPress;
	public static bool manualEnterPress;
	public static bool spacePress;
	public static bool escapePress;

	/// <summary>
	/// Each direction gets an arrow key, a WASD key, the d-pad and the left stick; each button gets
	/// a key and a gamepad control, and L and R also get the triggers.
	/// </summary>
	private void Start() {
		actions = new MyCharacterActions();
		actions.icleft.AddDefaultBinding(InControl.Key.LeftArrow);
		actions.icleft.AddDefaultBinding(InControl.InputControlType.DPadLeft);
		actions.icleft.AddDefaultBinding(InControl.Key.A);
		
		actions.icright.AddDefaultBinding(InControl.Key.RightArrow);
		actions.icright.AddDefaultBinding(InControl.InputControlType.DPadRight);
		actions.icright.AddDefaultBinding(InControl.Key.D);

		actions.icdown.AddDefaultBinding(InControl.Key.DownArrow);
		actions.icdown.AddDefaultBinding(InControl.InputControlType.DPadDown);
		actions.icdown.AddDefaultBinding(InControl.Key.S);

		actions.icup.AddDefaultBinding(InControl.Key.UpArrow);
		actions.icup.AddDefaultBinding(InControl.InputControlType.DPadUp);
		actions.icup.AddDefaultBinding(InControl.Key.W);

		actions.icleft.AddDefaultBinding(InControl.InputControlType.LeftStickLeft);
		actions.icright.AddDefaultBinding(InControl.InputControlType.LeftStickRight);
		actions.icdown.AddDefaultBinding(InControl.InputControlType.LeftStickDown);
		actions.icup.AddDefaultBinding(InControl.InputControlType.LeftStickUp);

		actions.icx.AddDefaultBinding(InControl.Key.Z);
		actions.icx.AddDefaultBinding(InControl.InputControlType.Action3);
		actions.icy.AddDefaultBinding(InControl.Key.X);
		actions.icy.AddDefaultBinding(InControl.InputControlType.Action4);
		actions.ica.AddDefaultBinding(InControl.Key.C);
		actions.ica.AddDefaultBinding(InControl.InputControlType.Action1);
		actions.icb.AddDefaultBinding(InControl.Key.V);
		actions.icb.AddDefaultBinding(InControl.InputControlType.Action2);
		actions.icstart.AddDefaultBinding(InControl.Key.Return);
		actions.icstart.AddDefaultBinding(InControl.InputControlType.Start);
		actions.icselect.AddDefaultBinding(InControl.Key.Escape);
		actions.icselect.AddDefaultBinding(InControl.InputControlType.Back);
		actions.icL.AddDefaultBinding(InControl.Key.LeftControl);
		actions.icL.AddDefaultBinding(InControl.InputControlType.LeftBumper);
		actions.icL.AddDefaultBinding(InControl.InputControlType.LeftTrigger);
		actions.icR.AddDefaultBinding(InControl.Key.LeftAlt);
		actions.icR.AddDefaultBinding(InControl.InputControlType.RightBumper);
		actions.icR.AddDefaultBinding(InControl.InputControlType.RightTrigger);
	}
	
	// Update is called once per frame
	private void Update () {
		// The timer decays before the direction checks add to it; if it drops below zero, the
		// pending direction is dropped.
		if (holdcounter > 0) {
			holdcounter -= Time.deltaTime;
			if (holdcounter < 0) {
				lastInput = 0; // reset it.
				holdcounter = 0;
			}
		}
		//L Stick
		if (actions.icleft.Value > 0.5f)
		{
			// Growth starts only on the second frame of a hold, since pressingLeft is still false
			// on the first. Each held direction adds, so holding two gives a net +3 per second and
			// passes the threshold after about one second; lastInput keeps whichever is checked
			// last, in the order left, right, up, down.
			lastInput = (int) ActorDirections.Left;
			if (InputManager.pressingLeft) {
				holdcounter += Time.deltaTime * 2;
			}
			InputManager.pressingLeft = true;
			// Any button or direction input takes the HUD out of touch mode; recognised touch
			// gestures put it back.
			UI_Hud.TOUCHSCREEN = false;
		} else {
			InputManager.pressingLeft = false;	
		}

		if (actions.icright.Value >= 0.5f)
		{
			lastInput = (int) ActorDirections.Right;
			if (InputManager.pressingRight) {
				holdcounter += Time.deltaTime * 2;
			}
			InputManager.pressingRight = true;
			UI_Hud.TOUCHSCREEN = false;
		} else {
			InputManager.pressingRight = false;	
		}
		
		if (actions.icup.Value >= 0.5f)
		{
			lastInput = (int) ActorDirections.Up;
			if (InputManager.pressingUp) {
				holdcounter += Time.deltaTime * 2;
			}
			InputManager.pressingUp = true;
			UI_Hud.TOUCHSCREEN = false;
		} else {
			InputManager.pressingUp = false;	
		}
		//L Stick
		if (actions.icdown.Value >= 0.5f)
		{
			lastInput = (int) ActorDirections.Down;
			if (InputManager.pressingDown) {
				holdcounter += Time.deltaTime * 2;
			}
			InputManager.pressingDown = true;
			UI_Hud.TOUCHSCREEN = false;
		} else {
			InputManager.pressingDown = false;	
		}

		if (actions.icx.IsPressed)
		{
			InputManager.pressingX = true;
			UI_Hud.TOUCHSCREEN= false;
		} else {
			InputManager.pressingX = false;	
		}

		if (actions.icy.IsPressed)
		{
			InputManager.pressingY = true;
			UI_Hud.TOUCHSCREEN = false;
		} else {
			InputManager.pressingY = false;	
		}

		if (actions.icb.IsPressed)
		{
			InputManager.pressingB = true;
			UI_Hud.TOUCHSCREEN = false;
		} else {
			InputManager.pressingB = false;	
		}

		if (actions.ica.IsPressed)
		{
			InputManager.pressingA = true;
			UI_Hud.TOUCHSCREEN = false;
		} else {
			InputManager.pressingA = false;	
		}

		if (actions.icselect.IsPressed)
		{
			InputManager.pressingSelect = true;
			UI_Hud.TOUCHSCREEN = false;
			// Select also raises escapePress, which stays set until a frame with no touch clears
			// it.
			escapePress = true;
		} else {
			InputManager.pressingSelect = false;	
		}

		if (actions.icstart.IsPressed)
		{
			InputManager.pressingStart = true;
			UI_Hud.TOUCHSCREEN = false;
		} else {
			InputManager.pressingStart = false;	
		}

		if (actions.icL.IsPressed)
		{
			InputManager.pressingL = true;
			UI_Hud.TOUCHSCREEN = false;
		} else {
			InputManager.pressingL = false;	
		}

		if (actions.icR.IsPressed)
		{
			InputManager.pressingR = true;
			UI_Hud.TOUCHSCREEN = false;
		} else {
			InputManager.pressingR = false;	
		}
		
		// Once the hold time is large enough, the held direction goes to InputManager.SetPressDown
		// and the timer restarts from zero, so a long hold fires it again and again.
		if (holdcounter > holdthreshold) {
			InputManager.SetPressDown(lastInput);
			lastInput = 0; // reset it.
			holdcounter = 0;
		}

		
		//TOUCH CONTROLS
		if (InControl.TouchManager.Touches != null && 
			InControl.TouchManager.Touches.Count > 0 && 
		    InControl.TouchManager.GetTouch(0) != null)
		{
			// The first frame of a touch only records where it began; later frames of the same
			// touch clear the enterPress and spacePress left by an earlier tap.
			if (starttouch == Vector2.zero) {
				starttouch = InControl.TouchManager.Touches[0].position;
				starttouch.x /= CRSceneManager.diviser;
				starttouch.y /= CRSceneManager.diviser;
			} else {
				enterPress = false;
				spacePress = false;
			}

			Vector2 newTouch = starttouch;
			Vector2 currtouch = InControl.TouchManager.Touches[0].position;
			currtouch.x /= CRSceneManager.diviser;
			currtouch.y /= CRSceneManager.diviser;
			// A move of more than 16 scaled units becomes one swipe along the axis that moved
			// most. Example: start (100,100) and current (90,120) are about 22.4 apart; dy 20
			// beats dx 10 and y grew, so swipeUp is set.
			if (Vector2.Distance(newTouch,currtouch) > 16 && !tookTouch) {
				tookTouch = true;
				float dx = Mathf.Abs(newTouch.x - currtouch.x);
				float dy = Mathf.Abs(newTouch.y - currtouch.y);
				if (dx > dy) {
					if (currtouch.x < newTouch.x) {
						swipeLeft = true;
						UI_Hud.TOUCHSCREEN = true;
					} else {
						swipeRight = true;
						UI_Hud.TOUCHSCREEN = true;
					}
					return;
				} else {
					if (currtouch.y < newTouch.y) {
						swipeDown = true;
						UI_Hud.TOUCHSCREEN = true;
					} else {
						swipeUp = true;
						UI_Hud.TOUCHSCREEN = true;
					}
					return;
				}
			} else if (tookTouch) {
				//reset
				swipeDown = false;
				swipeUp = false;
				swipeLeft = false;
				swipeRight = false;
				return;
			}
		} else {
			enterPress = false;
			spacePress = false;
			escapePress = false;

			// A touch that ended without a swipe becomes a tap at the mouse position. An active
			// menu takes it; otherwise the HUD tests, in order, the found slot (enterPress), the
			// menu button (escapePress), and then a potion (spacePress).
			if (starttouch != Vector2.zero && !tookTouch) {
				Vector2 p = Futile.stage.GetLocalMousePosition();
				if (UI_Menu.Active()) {
					UI_Menu.Touch(p);
				} else {
					p = TileManager.GetActiveContainer().OtherToLocal(Futile.stage,p);
					if (ActorManager.getActorAtIndex(0) != null) {
					ActorManager.getActorAtIndex(0).OtherToLocal(TileManager.GetActiveContainer(),p);

					if (UI_Hud.HitFoundSlot()) {
						UI_Hud.TOUCHSCREEN = true;
						tookTouch = true;
						enterPress = true;
					} else if (UI_Hud.HitMenuButton()) {
						UI_Hud.TOUCHSCREEN = true;
						tookTouch = true;
						escapePress = true;
					} else {

						p = Futile.stage.OtherToLocal(TileManager.GetActiveContainer(),p);
						if (UI_Hud.DetectPotionTouch(p)) {
							UI_Hud.TOUCHSCREEN = true;
							spacePress = true;
							tookTouch = true;
						}
					}
					}
				}
			}

			// Clearing this state here makes the next touch start fresh and ends any swipe flag
			// that is still set.
			starttouch = Vector2.zero;
			tookTouch = false;
			swipeDown = false;
			swipeUp = false;
			swipeLeft = false;
			swipeRight = false;
		}
	}
}
