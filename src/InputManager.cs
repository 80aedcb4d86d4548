/*
 * Turns button state for two players into held, just-pressed and just-released flags that other
 * scripts read through static getters. For player one the public pressing fields are the input:
 * Update never reads hardware for them, but compares each with a private wasPressing copy to raise
 * one-frame down and up flags. Player two reads joystick buttons and named axes through Unity's
 * Input class and derives its flags with P2Edge. All state is static and changes when Update runs,
 * apart from SetPressDown and direct writes to the public fields; idleCounter tracks time without
 * player-one input.
 */
using UnityEngine;
 
public class InputManager : MonoBehaviour
{   
    /// <summary>
    /// While true, Update adds each frame's Time.deltaTime to idleCounter; while false the counter
    /// is not advanced, though held player-one controls still set it to 0.
    /// </summary>
    public static bool resetSwitches = false;
    /// <summary>
    /// Raises a player-one just-pressed direction from code: 1 down, 2 left, 3 up, 4 right,
    /// anything else nothing. Every path through each direction's Update block rewrites its
    /// downPress flag, so the raised flag lasts only until the next Update, which keeps it true
    /// only when the matching pressing field is true and its wasPressing field false.
    /// </summary>
    public static void SetPressDown(int direction){ 
        if(direction == 1)
            downPressDown = true;
        if(direction == 2)
            downPressLeft = true;
        if(direction == 3)
            downPressUp = true;
        if(direction == 4)
            downPressRight = true;
    }
    
    /// <summary>
    /// Seconds without input while resetSwitches is on. Update zeroes it in any frame where a
    /// player-one control is held, not only on the press frame; player two's controls never touch
    /// it.
    /// </summary>
    public static float idleCounter = 0;
    public static float idleCounterMax = 305f;
    
    /// <summary>
    /// Player one's held state. Public and static, so any script may set or clear these; Update
    /// reads them as the current input.
    /// </summary>
    public static bool pressingRight = false;
    public static bool pressingLeft = false;
    public static bool pressingUp = false;
    public static bool pressingDown = false;
    /// <summary>
    /// True only for the frame in which a control goes from released to held.
    /// </summary>
    private static bool downPressRight = false;
    private static bool downPressLeft = false;
    private static bool downPressUp = false;
    private static bool downPressDown = false;
    /// <summary>
    /// True only for the frame in which a control goes from held to released.
    /// </summary>
    private static bool upPressRight = false;
    private static bool upPressLeft = false;
    private static bool upPressUp = false;
    private static bool upPressDown = false;
    /// <summary>
    /// Held state as of the previous Update, kept apart from the public pressing fields, which hold
    /// the current input, so Update can tell a new press from a held one.
    /// </summary>
    private static bool wasPressingLeft = false;
    private static bool wasPressingRight= false;
    private static bool wasPressingUp = false;
    private static bool wasPressingDOwn= false;

    
    public static bool pressingA= false;
    public static bool pressingB= false;
    private static bool downPressA= false;
    private static bool downPressB= false;
    private static bool upPressA= false;
    private static bool upPressB= false;

    public static bool pressingX= false;
    public static bool pressingY= false;
    private static bool downPressX= false;
    private static bool downPressY= false;
    private static bool upPressX= false;
    private static bool upPressY= false;

    /// <summary>
    /// Edge trackers for A, B, X and Y; each is set and cleared only inside its own button's block
    /// in Update.
    /// </summary>
    private static bool wasPRessingA = false;
    private static bool wasPRessingB = false;
    private static bool wasPRessingX = false;
    private static bool wasPRessingY = false;


    public static bool pressingL = false;
    public static bool pressingR = false;
    private static bool downPressL = false;
    private static bool downPressR = false;
    private static bool upPressL = false;
    private static bool upPressR = false;
    private static bool wasPressingL = false;
    private static bool wasPressingR= false;

    
    public static bool pressingStart = false;
    private static bool downPressStart = false;
    private static bool upPressStart = false;
    
    public static bool pressingSelect = false;
    private static bool downPressSelect = false;
    private static bool upPressSelect = false;
    
    private static bool wasPressingStart= false;
    private static bool wasPressingSelect= false;
    
    /// <summary>
    /// Player one's Pressing methods return the public flag as it stands. Update calls each up to
    /// twice per control per frame and both calls agree, because nothing writes the flag between
    /// them.
    /// </summary>
    private static bool PressingSelect()
    {

        
        if(pressingSelect)
            return true;
        return false;
    }


    private static bool PressingStart()
    {

        
        if(pressingStart)
            return true;
        return false;
    }

    private static bool PressingA()
    {


        if(pressingA)
            return true;


        return false;

    }
    private static bool PressingB()
    {
        
        
        if(pressingB)
            return true;

        
        return false;

    }

    private static bool PressingL()
    {
        

        if(pressingL)
            return true;
        
        return false;
        
    }
    
    private static bool PressingR()
    {
        if(pressingR)
            return true;


        return false;
        
    }



    private static bool PressingX()
    {
        
        
        if(pressingX)
            return true;
        
        return false;
        

    }
    private static bool PressingY()
    {
       
        
        if(pressingY)
            return true;
        
        return false;

    }



    private static bool PressingRight()
    {


        if(pressingRight)
            return true;
        
        
        return false;

    }
    private static bool PressingLeft()
    {


        if(pressingLeft)
            return true;

        return false;

    }
    private static bool PressingUp()
    {




        if(pressingUp)
            return true;
        return false;
    }
    private static bool PressingDown()
    {




        if (pressingDown)
            return true;

        return false;
    }
    
    /// <summary>
    /// Getters return values fixed by the last Update. A script whose Update runs earlier in the
    /// same frame sees the previous frame's flags, since Unity does not order Update calls between
    /// scripts unless Script Execution Order is set.
    /// </summary>
    public static bool GetL()
    {
        return pressingL;
    }    
    
    public static bool GetR()
    {
        return pressingR;
    }
    public static bool GetLeft()
    {
        return pressingLeft;
    }
    

    public static bool GetRight()
    {
        return pressingRight;
    }


    /// <summary>
    /// True for one frame after pressingLeft rises, or after SetPressDown(2) until the next Update;
    /// a button held for many frames reports true here only once.
    /// </summary>
    public static bool GetLeftDown()
    {
        return downPressLeft;
    }

    public static bool GetRDown()
    {

        return downPressR;
    }
    
    public static bool GetRUp()
    {
        return upPressR;
    } 
    public static bool GetLDown()
    {
        return downPressL;
    }

    public static bool GetLUp()
    {
        return upPressL;
    }
    
    public static bool GetRightDown()
    {

        
        return downPressRight;
        
    }
    
    public static bool GetRightUp()
    {
        return upPressRight;
    }

    public static bool getLeftUp()
    {
        return upPressLeft;
    }
    
    public static bool GetA()
    {
        return pressingA;
    }

    public static bool GetB()
    {
        return pressingB;
    }

    public static bool GetX()
    {
        return pressingX;
    }

    public static bool GetY()
    {
        return pressingY;
    }


    public static bool GetAUp()
    {
        return upPressA;
    }
            
    public static bool GetADown()
    {
        return downPressA;
    } 
    
    public static bool GetXUp()
    {
        return upPressX;
    }
            
    public static bool GetXDown()
    {
        return downPressX;
    }  
        
    public static bool GetYUp()
    {
        return upPressY;
    }
            
    public static bool GetYDown()
    {
        return downPressY;
    }
    
    public static bool GetBDown()
    {
        return downPressB;
    }
        
    public static bool GetStartDown()
    {
        return downPressStart;
    }
    
    public static bool GetStartUp()
    {
        return upPressStart;
    }

    public static bool GetSelectDown()
    {
        return downPressSelect;
    }
    public static bool GetSelectUp()
    {
        return upPressSelect;
    }
    public static bool GetBUp()
    {
        return upPressB;
    }
        
    
    public static bool GetUp()
    {
        return pressingUp;
    }      
    
    public static bool GetDown()
    {
        return pressingDown;
    }
    
    public static bool GetUpDown()
    {
        return downPressUp;
    }    
        
    public static bool GetDownDown()
    {
        return downPressDown;
    }

    public static bool GetUpUp()
    {
        return upPressUp;
    }

    public static bool getDownUp()
    {
        return upPressDown;
    }

    
    
    
    //PLAYER 2
    
    private static bool p2pressingRight = false;
    private static bool p2pressingLeft = false;
    private static bool p2pressingUp = false;
    private static bool p2pressingDown = false;
    /// <summary>
    /// Player two's flags are private and written only through P2Edge, so other scripts cannot
    /// drive them the way they drive player one's public fields.
    /// </summary>
    private static bool p2downPressRight = false;
    private static bool p2downPressLeft = false;
    private static bool p2downPressUp = false;
    private static bool p2downPressDown = false;
    private static bool p2upPressRight = false;
    private static bool p2upPressLeft = false;
    private static bool p2upPressUp = false;
    private static bool p2upPressDown = false;
    
    private static bool p2pressingA= false;
    private static bool p2pressingB= false;
    private static bool p2downPressA= false;
    private static bool p2downPressB= false;
    private static bool p2upPressA= false;
    private static bool p2upPressB= false;

    private static bool p2pressingX= false;
    private static bool p2pressingY= false;
    private static bool p2downPressX= false;
    private static bool p2downPressY= false;
    private static bool p2upPressX= false;
    private static bool p2upPressY= false;


    private static bool p2pressingL= false;
    private static bool p2pressingR= false;
    private static bool p2downPressL= false;
    private static bool p2downPressR= false;
    private static bool p2upPressL= false;
    private static bool p2upPressR= false;

    
    private static bool p2pressingStart= false;
    private static bool p2downPressStart= false;
    private static bool p2upPressStart= false;
    
    private static bool p2pressingSelect= false;
    private static bool p2downPressSelect= false;
    private static bool p2upPressSelect= false;
    
    /// <summary>
    /// KeyCode.JoystickButtonN reads that button on any connected joystick, not one particular pad;
    /// Joystick1ButtonN and its siblings are the per-device codes.
    /// </summary>
    private static bool P2PressingSelect()
    {

        
        if(Input.GetKey(KeyCode.JoystickButton6))
            return true;
        return false;
    }


    private static bool P2PressingStart()
    {

        
        if(Input.GetKey(KeyCode.JoystickButton7))
            return true;
        return false;
    }

    /// <summary>
    /// A, B, X, Y, L, R, Select and Start read joystick buttons 0, 1, 2, 3, 4, 5, 6 and 7 in that
    /// order.
    /// </summary>
    private static bool P2PressingA()
    {


        if(Input.GetKey(KeyCode.JoystickButton0))
            return true;


        return false;

    }
    private static bool P2PressingB()
    {
        
        
        if(Input.GetKey(KeyCode.JoystickButton1))
            return true;

        
        return false;

    }

    private static bool P2PressingL()
    {
        
        
        if(Input.GetKey(KeyCode.JoystickButton4))
            return true;
        
        return false;
        
    }
    
    private static bool P2PressingR()
    {


        if(Input.GetKey(KeyCode.JoystickButton5))
            return true;


        return false;
        
    }



    private static bool P2PressingX()
    {
        
        
        if(Input.GetKey(KeyCode.JoystickButton2))
            return true;
        
        return false;
        

    }
    private static bool P2PressingY()
    {
       
        
        if(Input.GetKey(KeyCode.JoystickButton3))
            return true;
        
        return false;

    }



    /// <summary>
    /// The stick must pass 0.3 while the d-pad axis counts at any nonzero value: stick at 0.5 gives
    /// true, at exactly 0.3 or at 0.2 false unless the d-pad points the same way. Unity throws if
    /// Horizontal, Vertical, DpadHorizontal or DpadVertical is missing from the project's input
    /// axes.
    /// </summary>
    private static bool P2PressingRight()
    {


        if (Input.GetAxis("Horizontal") > 0.3f || Input.GetAxis("DpadHorizontal") > 0f)
            return true;
        
        
        return false;

    }
    private static bool P2PressingLeft()
    {


        // Stick and d-pad are read separately, so stick right with d-pad left makes both
        // P2PressingRight and this return true in the same frame.
        if(Input.GetAxis("Horizontal") < -0.3f || Input.GetAxis("DpadHorizontal") < 0f)
            return true;

        return false;

    }
    private static bool P2PressingUp()
    {


        

        // A positive Vertical or DpadVertical value counts as up here and a negative one as down
        // in P2PressingDown.
        if (Input.GetAxis("Vertical") > 0.3f || Input.GetAxis("DpadVertical") > 0f)
            return true;

        return false;
    }
    private static bool P2PressingDown()
    {
        

        if(Input.GetAxis("Vertical") < -0.3f || Input.GetAxis("DpadVertical") < 0f)
            return true;

        return false;
    }
    
    /// <summary>
    /// Same timing as player one's getters: the values change only when Update runs P2Edge.
    /// </summary>
    public static bool P2GetL()
    {
        return p2pressingL;
    }    
    
    public static bool P2GetR()
    {
        return p2pressingR;
    }
    public static bool P2GetLeft()
    {
        return p2pressingLeft;
    }
    

    public static bool P2GetRight()
    {
        return p2pressingRight;
    }


    public static bool P2GetLeftDown()
    {
        return p2downPressLeft;
    }

    public static bool P2GetRDown()
    {

        return p2downPressR;
    }
    
    public static bool P2GetRUp()
    {
        return p2upPressR;
    } 
    public static bool P2GetLDown()
    {
        return p2downPressL;
    }

    public static bool P2GetLUp()
    {
        return p2upPressL;
    }
    
    public static bool P2GetRightDown()
    {

        
        return p2downPressRight;
        
    }
    
    public static bool P2GetRightUp()
    {
        return p2upPressRight;
    }

    public static bool P2getLeftUp()
    {
        return p2upPressLeft;
    }
    
    public static bool P2GetA()
    {
        return p2pressingA;
    }

    public static bool P2GetB()
    {
        return p2pressingB;
    }

    public static bool P2GetX()
    {
        return p2pressingX;
    }

    public static bool P2GetY()
    {
        return p2pressingY;
    }


    public static bool P2GetAUp()
    {
        return p2upPressA;
    }
            
    public static bool P2GetADown()
    {
        return p2downPressA;
    } 
    
    public static bool P2GetXUp()
    {
        return p2upPressX;
    }
            
    public static bool P2GetXDown()
    {
        return p2downPressX;
    }  
        
    public static bool P2GetYUp()
    {
        return p2upPressY;
    }
            
    public static bool P2GetYDown()
    {
        return p2downPressY;
    }
    
    public static bool P2GetBDown()
    {
        return p2downPressB;
    }
        
    public static bool P2GetStartDown()
    {
        return p2downPressStart;
    }
    
    public static bool P2GetStartUp()
    {
        return p2upPressStart;
    }
    
    public static bool P2GetSelectDown()
    {
        return p2downPressSelect;
    }
    public static bool P2GetSelectUp()
    {
        return p2upPressSelect;
    }
    public static bool P2GetBUp()
    {
        return p2upPressB;
    }
        
    
    public static bool P2GetUp()
    {
        return p2pressingUp;
    }      
    
    public static bool P2GetDown()
    {
        return p2pressingDown;
    }
    
    public static bool P2GetUpDown()
    {
        return p2downPressUp;
    }    
        
    public static bool P2GetDownDown()
    {
        return p2downPressDown;
    }

    public static bool P2GetUpUp()
    {
        return p2upPressUp;
    }

    public static bool P2getDownUp()
    {
        return p2upPressDown;
    }



    
    // Update is called once per frame
    void Update()
    {


        
        // Added before any button block runs, so a held player-one control later in this Update
        // still leaves the frame at 0. With resetSwitches on at 60 frames per second, a second
        // with no input raises it by about 1.
        if (resetSwitches)
        {
            idleCounter += Time.deltaTime;
        }
        
        // With pressingLeft true in frames 2 and 3 only: frame 2 gives down true; frame 3 down
        // false while still held; frame 4 up true and wasPressingLeft false; frame 5 up false.
        // Each edge flag is true for exactly one frame.
        if(PressingLeft()){

            if(wasPressingLeft == false){

                pressingLeft = true;
                
                wasPressingLeft = true;
                
                downPressLeft = true;
                
                upPressLeft = false;

            }else{
                
                // Held past its first frame: the press edge drops and upPressLeft stays false.
                downPressLeft = false;
                
            }
            // Zeroed in every held frame, so idleCounter grows only while every player-one control
            // is released.
            idleCounter = 0;
            
        } else if(PressingLeft() == false ){
            
            // Written on every path through this block, which is why a flag raised by SetPressDown
            // survives only until this point.
            downPressLeft = false;
            
            if(wasPressingLeft){
                upPressLeft = true;
                wasPressingLeft = false;
            }else{
                upPressLeft = false;            
            }
        } 
        
        
        
        
        
        
                
        
        // Each player-one control repeats the Left pattern with its own pressing, wasPressing,
        // downPress and upPress fields; a new control needs all four, a block like this, and its
        // getters.
        if(PressingRight()){

            if(wasPressingRight == false){

                pressingRight = true;
                
                wasPressingRight = true;
                
                downPressRight = true;
                
                upPressRight = false;


            }else{
                
                downPressRight = false;
                
            }
            
            
            idleCounter = 0;
            
        } else if(PressingRight() == false ){
            
            downPressRight = false;
            
            if(wasPressingRight){
                
                upPressRight = true;
                
                wasPressingRight = false;
                
            }else{
                
                upPressRight = false;            
                
            }
            
            
        }
                
        if(PressingUp()){

            if(wasPressingUp == false){

                pressingUp = true;
                wasPressingUp = true;
                downPressUp = true;
                upPressUp = false;


            }else{
                downPressUp = false;
            }
            idleCounter = 0;
            
        } else if(PressingUp() == false ){
            downPressUp = false;
            if(wasPressingUp){
                upPressUp = true;
                wasPressingUp = false;
            }else{
                upPressUp = false;            
            }
        }
        
        if(PressingDown()){

            // wasPressingDOwn is this block's tracker; reusing another control's tracker would
            // merge their edges.
            if(wasPressingDOwn == false){

                pressingDown = true;
                wasPressingDOwn = true;
                downPressDown = true;
                upPressDown = false;


            }else{
                downPressDown = false;
            }
            idleCounter = 0;
            
        } else if(PressingDown() == false ){
            downPressDown = false;
            if(wasPressingDOwn){
                upPressDown = true;
                wasPressingDOwn = false;
            }else{
                upPressDown = false;            
            }
        }

        
        
        // Each block touches only its own control's fields and idleCounter, so the blocks can be
        // reordered without changing any result.
        if(PressingA()){

            if(wasPRessingA == false){

                pressingA = true;
                wasPRessingA = true;
                downPressA = true;
                upPressA = false;


            }else{
                downPressA = false;
            }
            idleCounter = 0;
            
        } else if(PressingA() == false ){
            downPressA = false;
            if(wasPRessingA){
                upPressA = true;
                wasPRessingA = false;
            }else{
                upPressA = false;            
            }
        }
        
        if(PressingB()){

            if(wasPRessingB == false){

                pressingB = true;
                wasPRessingB = true;
                downPressB = true;
                upPressB = false;


            }else{
                downPressB = false;
            }
            idleCounter = 0;
            
        } else if(PressingB() == false ){
            downPressB = false;
            if(wasPRessingB){
                upPressB = true;
                wasPRessingB = false;
            }else{
                upPressB = false;            
            }
        }
        
        if(PressingX()){

            if(wasPRessingX == false){

                pressingX = true;
                wasPRessingX = true;
                downPressX = true;
                upPressX = false;


            }else{
                downPressX = false;
            }
            idleCounter = 0;
            
        } else if(PressingX() == false ){
            downPressX = false;
            if(wasPRessingX){
                upPressX = true;
                wasPRessingX = false;
            }else{
                upPressX = false;            
            }
        }
        
        if(PressingY()){

            if(wasPRessingY == false){

                pressingY = true;
                wasPRessingY = true;
                downPressY = true;
                upPressY = false;


            }else{
                downPressY = false;
            }
            idleCounter = 0;
            
        } else if(PressingY() == false ){
            downPressY = false;
            if(wasPRessingY){
                upPressY = true;
                wasPRessingY = false;
            }else{
                upPressY = false;            
            }
        }

        if (PressingSelect())
        {

            if(wasPressingSelect == false){

                pressingSelect = true;
                
                wasPressingSelect = true;
                
                downPressSelect = true;
                
                upPressSelect = false;

            }else{
                
                downPressSelect = false;
                
            }
            idleCounter = 0;
            
        } else if(PressingSelect() == false ){
            
            downPressSelect = false;
            
            if(wasPressingSelect){
                upPressSelect = true;
                wasPressingSelect = false;
            }else{
                upPressSelect = false;            
            }
        }
        // For Start, as for every control here, a press held over many frames gives GetStartDown
        // true once and GetStartUp true once on release.
        if (PressingStart())
        {

            if(wasPressingStart == false){

                pressingStart = true;
                
                wasPressingStart = true;
                
                downPressStart = true;
                
                upPressStart = false;


            }else{
                
                downPressStart = false;
                
            }
            
            
            idleCounter = 0;
            
        } else if(PressingStart() == false ){
            
            downPressStart = false;
            
            if(wasPressingStart){
                
                upPressStart = true;
                
                wasPressingStart = false;
                
            }else{
                
                upPressStart = false;            
                
            }
        }

        
        // L and R reach scripts both as held state through GetL and GetR and as edges through
        // GetLDown, GetLUp, GetRDown and GetRUp; all of these come from this block and the next.
        if(PressingL()){

            if(wasPressingL == false){

                pressingL = true;
                
                wasPressingL = true;
                
                downPressL = true;
                
                upPressL = false;


            }else{
                
                downPressL = false;
                
            }
            idleCounter = 0;
            
        } else if(PressingL() == false ){
            
            downPressL = false;
            
            if(wasPressingL){
                upPressL = true;
                wasPressingL = false;
            }else{
                upPressL = false;            
            }
            
        }
        if(PressingR()){

            if(wasPressingR == false){

                pressingR = true;
                wasPressingR = true;
                downPressR = true;
                upPressR = false;


            }else{
                downPressR = false;
            }
            idleCounter = 0;
            
            
        } else if(PressingR() == false ){
            downPressR = false;
            if(wasPressingR){
                upPressR = true;
                wasPressingR = false;
            }else{
                upPressR = false;            
            }
        }

        // Player two's held, just-pressed and just-released flags.
        P2Edge(P2PressingLeft(), ref p2pressingLeft, ref p2downPressLeft, ref p2upPressLeft);
        // Because all state is static, a second active InputManager would run these calls again in
        // the same frame; that pass finds pressing already equal to now and clears every down and
        // up flag, and player one's blocks above likewise see wasPressing set and clear their down
        // flags.
        P2Edge(P2PressingRight(), ref p2pressingRight, ref p2downPressRight, ref p2upPressRight);
        P2Edge(P2PressingUp(), ref p2pressingUp, ref p2downPressUp, ref p2upPressUp);
        P2Edge(P2PressingDown(), ref p2pressingDown, ref p2downPressDown, ref p2upPressDown);
        P2Edge(P2PressingA(), ref p2pressingA, ref p2downPressA, ref p2upPressA);
        P2Edge(P2PressingB(), ref p2pressingB, ref p2downPressB, ref p2upPressB);
        P2Edge(P2PressingX(), ref p2pressingX, ref p2downPressX, ref p2upPressX);
        P2Edge(P2PressingY(), ref p2pressingY, ref p2downPressY, ref p2upPressY);
        P2Edge(P2PressingL(), ref p2pressingL, ref p2downPressL, ref p2upPressL);
        P2Edge(P2PressingR(), ref p2pressingR, ref p2downPressR, ref p2upPressR);
        P2Edge(P2PressingStart(), ref p2pressingStart, ref p2downPressStart, ref p2upPressStart);
        P2Edge(P2PressingSelect(), ref p2pressingSelect, ref p2downPressSelect, ref p2upPressSelect);
    }

    /// <summary>
    /// pressing still holds last frame's state when this runs, so down and up are true for one
    /// frame only.
    /// </summary>
    private static void P2Edge(bool now, ref bool pressing, ref bool down, ref bool up)
    {
        // Reading now as false, true, true, false over four frames gives down true only in frame 2
        // and up true only in frame 4.
        down = now && !pressing;
        up = !now && pressing;
        // Has to come last: assigning pressing before the two tests would make down and up always
        // false.
        pressing = now;
    }
    
}
